// Stand-in for DOTween's DG.Tweening.Core.DOTweenComponent (tweening library): the ticker that steps all tweens each frame.
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Tick(this, Time.deltaTime);
        }
    }
}
