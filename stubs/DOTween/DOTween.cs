// Stand-in for the DOTween tweening library: the game's scripts import DG.Tweening and call nothing in it,
// so the namespace holds only the library's entry class.
namespace DG.Tweening
{
    public static class DOTween { }
}
