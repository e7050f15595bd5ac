// Stand-in for the Unity engine: the host that a build of the game runs in. The example and the tests drive
// the game through this class alone: frames of game time, and the mouse pressed and released at a screen
// point. Every frame runs on one main thread, so a task continuation the game schedules there runs in order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Host
    {
        public const float frameTime = 0.02f;
        static readonly MainThread mainThread = new MainThread();

        // The game starts: its [RuntimeInitializeOnLoadMethod] methods run once.
        static Host()
        {
            foreach (MethodInfo method in typeof(Host).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                if (method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
                    method.Invoke(null, null);
        }

        public static void frame() => mainThread.run(() => Engine.frame(frameTime));

        // Runs frames for the given game time (at a time scale of 1).
        public static void run(float seconds)
        {
            for (float t = 0; t < seconds - frameTime / 2; t += frameTime)
                frame();
        }

        public static void press(float x, float y)
        {
            Input.press(new Vector3(x, y, 0));
            frame();
        }

        public static void release(float x, float y)
        {
            Input.release(new Vector3(x, y, 0));
            frame();
        }

        public static void click(float x, float y)
        {
            press(x, y);
            release(x, y);
        }

        // Destroys every object, kept ones too, and goes back to the first scene at time 0.
        public static void reset() => mainThread.run(Engine.reset);

        sealed class MainThread : TaskScheduler
        {
            readonly Queue<Task> queue = new Queue<Task>();

            protected override void QueueTask(Task task)
            {
                lock (queue)
                    queue.Enqueue(task);
            }

            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) => false;

            protected override IEnumerable<Task> GetScheduledTasks()
            {
                lock (queue)
                    return queue.ToArray();
            }

            internal void run(Action body)
            {
                var task = new Task(body);
                task.Start(this);
                while (true)
                {
                    Task next;
                    lock (queue)
                    {
                        if (queue.Count == 0)
                            break;
                        next = queue.Dequeue();
                    }
                    TryExecuteTask(next);
                }
                task.GetAwaiter().GetResult();
            }
        }
    }
}
