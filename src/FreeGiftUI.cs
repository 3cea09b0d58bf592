/*
 * Plays a gift reveal built once in Start as a paused DOTween sequence, and PlayAnimation replays
 * it from the beginning. The sequence plays a fanfare, pops the gift in from zero scale, then
 * stretches and shakes it. It then hides the gift instantly and bursts coin and ribbon particles.
 */
using UnityEngine;
using DG.Tweening;
public class FreeGiftUI : UIComponent
{
    public Transform freeGift;
    public ParticleSystem coinEffect;
    public ParticleSystem ribbon1Effect;
    public ParticleSystem ribbon2Effect;

    Sequence seq;

    public override void Start()
    {
        // Auto-kill is off so the finished sequence stays alive and Restart can replay it;
        // PlayAnimation needs Start to have built it first.
        seq = DOTween.Sequence().SetAutoKill(false);
        seq.AppendCallback(() =>
        {
            soundEffector.PlaySound("Fanfare", 1, 1);
        });
        // From() makes the gift grow from scale 0 up to its scene scale over 0.3 s.
        seq.Append(freeGift.DOScale(0, 0.3f).From().SetEase(Ease.OutBack));
        seq.Append(freeGift.DOScaleY(20, 1).SetEase(Ease.Linear));
        // The Join calls run the X, Z and shake tweens alongside the Y stretch instead of after
        // it.
        seq.Join(freeGift.DOScaleX(60, 1).SetEase(Ease.Linear));
        seq.Join(freeGift.DOScaleZ(60, 1).SetEase(Ease.Linear));
        seq.Join(freeGift.DOShakePosition(2, 15, 70, 90, false, true).SetEase(Ease.Linear));
        seq.AppendInterval(-1);
        seq.Append(freeGift.DOScale(0, 0));
        seq.AppendCallback(()=>
        {
            coinEffect.Emit(30);
            ribbon1Effect.Emit(50);
            ribbon2Effect.Emit(50);
        });
        seq.Pause();
    }

    public void PlayAnimation()
    {
        seq.Restart();
    }
}
