// Working replacement for DOTween without a frame loop: a tween reaches its end value at once.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public class Tweener
	{
		public Tweener OnComplete(TweenCallback action)
		{
			action();
			return this;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			Color c = target.color;
			target.color = new Color(c.r, c.g, c.b, endValue);
			return new Tweener();
		}
	}
}
