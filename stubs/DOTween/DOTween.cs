// Stand-in for DOTween (DG.Tweening): the scripts import the namespace and call nothing of it.
namespace DG.Tweening
{
    public static class DOTween { }
}
