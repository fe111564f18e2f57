// Stand-in for the DOTween library (DG.Tweening), not the library itself: only DOFade and DOKill on a UI
// graphic, run in game time on the graphic's object. A newer DOFade on the same graphic replaces the running one.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {

	public static class ShortcutExtensions46 {
		static Dictionary<Graphic, int> tweens = new Dictionary<Graphic, int>();

		/// <summary>Fades the colour's alpha to endValue over duration seconds of game time; 0 sets it at once.</summary>
		public static void DOFade(this Graphic target, float endValue, float duration) {
			target.DOKill();
			int id = tweens[target];
			if (duration <= 0) {
				SetAlpha(target, endValue);
			} else {
				target.StartCoroutine(Fade(target, id, target.color.a, endValue, duration));
			}
		}

		/// <summary>Stops the graphic's running fade where it is.</summary>
		public static void DOKill(this Graphic target) {
			int id;
			tweens.TryGetValue(target, out id);
			tweens[target] = id + 1;
		}

		static IEnumerator Fade(Graphic target, int id, float from, float to, float duration) {
			for (float t = 0; t < duration && tweens[target] == id; ) {
				yield return null;
				t += Time.deltaTime;
				if (tweens[target] == id) SetAlpha(target, from + (to - from) * Mathf.Clamp(t / duration, 0, 1));
			}
		}

		static void SetAlpha(Graphic target, float alpha) {
			Color c = target.color;
			target.color = new Color(c.r, c.g, c.b, alpha);
		}
	}
}
