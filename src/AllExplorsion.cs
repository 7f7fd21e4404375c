/*
 * Plays a one-time full-screen explosion. Start caches the sprite, animator and white overlay,
 * starts the animation and launches Shake. Shake runs the rest on timed waits: two shakes of the
 * GameRoot object, a switch to the end clip, then a white flash that fades in while the explosion
 * grows and fades. The flash then fades out, the lines come back partway through, game touch is
 * re-enabled and the object destroys itself.
 */
using UnityEngine;
using System.Collections;

public class AllExplorsion : MonoBehaviour {

	tk2dSprite explosion_sprite;
	tk2dSpriteAnimator explosion_anim_sprite;

	GameObject panel_game ;
	UISprite white_bg;

	// Use this for initialization
	void Start () {
		panel_game = GameObject.Find ("GameRoot");
		// The first child must carry a UISprite; it starts fully transparent so the flash can
		// build up from zero.
		white_bg = transform.GetChild(0).GetComponent<UISprite>();
		white_bg.alpha = 0.0f;

		explosion_sprite = this.gameObject.GetComponent<tk2dSprite> ();
		explosion_anim_sprite = this.gameObject.GetComponent<tk2dSpriteAnimator> ();

		explosion_anim_sprite.Play ();

		StartCoroutine (Shake ());
	}

	IEnumerator Shake()
	{
		yield return new WaitForSeconds(0.3f);
		iTween.ShakePosition (panel_game, new Vector3(2f, 2f, 0), 1.5f);
		yield return new WaitForSeconds(1.8f);
		explosion_anim_sprite.Play ("NewAllExplosion_end");

		iTween.ShakePosition (panel_game, new Vector3(5f, 5f, 0), 1f);

		yield return new WaitForSeconds(0.4f);

		LinesGL.ShowLine (false);

		// Ten steps of 0.1 raise the overlay alpha from 0 to 1, grow the scale by 1 in total and
		// lower the sprite alpha by 1, over about one second.
		for(int i=0; i<10; i++)
		{
			white_bg.alpha += 0.1f;
			explosion_anim_sprite.transform.localScale += new Vector3(0.1f, 0.1f, 0);
			explosion_sprite.color -= new Color(0,0,0,0.1f);

			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds(0.2f);

		for(int i=0; i<5; i++)
		{
			white_bg.alpha -= 0.2f;
			yield return new WaitForSeconds(0.1f);
			// At i == 2 the overlay has dropped three times, from 1 to about 0.4, so the lines
			// return before the flash is fully gone.
			if(i==2)
			{
				LinesGL.ShowLine (true);
			}
		}

		TouchLayerControl.SetGameTouchWithDialog(true);
		Destroy (this.gameObject);
	}
}
