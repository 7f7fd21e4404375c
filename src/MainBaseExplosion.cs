/*
 * Plays the main base's three-part explosion. NormalPlay starts the Tank_Explosion clip on three
 * animators a little apart. Each gets a completion handler that moves its sprite to a random
 * offset and replays it, so the blasts keep looping with shakes of game_root. FlashbackPlay plays
 * the Tank_Explosion_Flashback clip once on each animator, then deactivates the object after two
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class MainBaseExplosion : MonoBehaviour 
{
    public GameObject explosion1;
    public GameObject explosion2;
    public GameObject explosion3;
    public GameObject game_root;

    private tk2dSpriteAnimator explosion_anim1;
    private tk2dSpriteAnimator explosion_anim2;
    private tk2dSpriteAnimator explosion_anim3;

    public void NormalPlay()
    {
        gameObject.SetActive(true);
        // Animators are looked up on first use; checking the first one stands for all three, since
        // they are filled together.
        if (explosion_anim1 == null)
        {
            explosion_anim1 = explosion1.GetComponent<tk2dSpriteAnimator>();
            explosion_anim2 = explosion2.GetComponent<tk2dSpriteAnimator>();
            explosion_anim3 = explosion3.GetComponent<tk2dSpriteAnimator>();
        }
        // The clip is chosen by name on each call, so the same animators serve both kinds of play.
        explosion_anim1.DefaultClipId = explosion_anim1.GetClipIdByName("Tank_Explosion");
        explosion_anim2.DefaultClipId = explosion_anim2.GetClipIdByName("Tank_Explosion");
        explosion_anim3.DefaultClipId = explosion_anim3.GetClipIdByName("Tank_Explosion");
        StartCoroutine(NormalExplosion());
    }

    public void FlashbackPlay()
    {
        gameObject.SetActive(true);
        if (explosion_anim1 == null)
        {
            explosion_anim1 = explosion1.GetComponent<tk2dSpriteAnimator>();
            explosion_anim2 = explosion2.GetComponent<tk2dSpriteAnimator>();
            explosion_anim3 = explosion3.GetComponent<tk2dSpriteAnimator>();
        }
        explosion_anim1.DefaultClipId = explosion_anim1.GetClipIdByName("Tank_Explosion_Flashback");
        explosion_anim2.DefaultClipId = explosion_anim2.GetClipIdByName("Tank_Explosion_Flashback");
        explosion_anim3.DefaultClipId = explosion_anim3.GetClipIdByName("Tank_Explosion_Flashback");
        // The looping handlers of a normal play are dropped, so the reverse clips play once.
        explosion_anim1.AnimationCompleted = null;
        explosion_anim2.AnimationCompleted = null;
        explosion_anim3.AnimationCompleted = null;
        StartCoroutine(FlashbackExplosion());
    }

    IEnumerator NormalExplosion()
    {
        explosion_anim1.Play();
        iTween.ShakePosition(game_root, new Vector3(5, 5, 0), 0.3f);
        explosion_anim1.AnimationCompleted = delegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
        {
            // Random.Range with floats includes both ends, so each blast lands within -60..60 on x
            // and -45..50 on y of its parent.
            explosion1.transform.localPosition = new Vector3(Random.Range(-60f, 60f), Random.Range(-45f, 50f), 0);
            explosion_anim1.Play();
        };
        // Starts are staggered: the second blast begins 0.2 s after the first and the third 0.1 s
        // after that.
        yield return new WaitForSeconds(0.2f);

        explosion_anim2.Play();
        explosion_anim2.AnimationCompleted = delegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
        {
            explosion2.transform.localPosition = new Vector3(Random.Range(-60f, 60f), Random.Range(-45f, 50f), 0);
            explosion_anim2.Play();
            iTween.ShakePosition(game_root, new Vector3(8, 8, 0), 0.2f);
        };
        yield return new WaitForSeconds(0.1f);

        explosion_anim3.Play();
        iTween.ShakePosition(game_root, new Vector3(2, 2, 0), 0.5f);
        explosion_anim3.AnimationCompleted = delegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
        {
            explosion3.transform.localPosition = new Vector3(Random.Range(-60f, 60f), Random.Range(-45f, 50f), 0);
            explosion_anim3.Play();
            iTween.ShakePosition(game_root, new Vector3(2, 2, 0), 0.3f);
        };
    }

    IEnumerator FlashbackExplosion()
    {
        explosion_anim1.Play();
        yield return new WaitForSeconds(0.1f);
        explosion_anim2.Play();
        yield return new WaitForSeconds(0.1f);
        explosion_anim3.Play();
        // Waits 2 s after the last start before hiding the object; Recycle only deactivates it, so
        // the animators and their chosen clip remain for the next play.
        yield return new WaitForSeconds(2f);
        Recycle();
    }

    private void Recycle()
    {
        gameObject.SetActive(false);
    }
}
