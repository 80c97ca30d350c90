// Stand-in for DOTween's DG.Tweening.Core.DOGetter/DOSetter (tweening library): value accessors for DOTween.To.
namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
