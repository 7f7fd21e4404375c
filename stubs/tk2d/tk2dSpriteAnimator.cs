// Stand-in for 2D Toolkit tk2dSpriteAnimator: plays sprite animation clips. There is no art, so a
// clip that is played ends on the next frame: its Update then calls AnimationCompleted (if set).
// Clip ids are handed out by name, in the order the names are first asked for.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    private int mDefaultClipId = 0;
    private List<string> mClipNames = new List<string>();
    private tk2dSpriteAnimationClip mPlaying;
    private int mPlayFrame;

    public int DefaultClipId
    {
        get { return mDefaultClipId; }
        set { mDefaultClipId = value; }
    }

    public int GetClipIdByName(string name)
    {
        int id = mClipNames.IndexOf(name);
        if (id < 0)
        {
            mClipNames.Add(name);
            id = mClipNames.Count - 1;
        }
        return id;
    }

    // Plays the default clip.
    public void Play()
    {
        string name = mDefaultClipId >= 0 && mDefaultClipId < mClipNames.Count ? mClipNames[mDefaultClipId] : null;
        Play(name);
    }

    public void Play(string name)
    {
        if (name != null) GetClipIdByName(name);
        tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
        clip.name = name;
        mPlaying = clip;
        mPlayFrame = Time.frameCount;
    }

    void Update()
    {
        if (mPlaying == null || Time.frameCount <= mPlayFrame) return;
        tk2dSpriteAnimationClip clip = mPlaying;
        mPlaying = null;
        if (AnimationCompleted != null) AnimationCompleted(this, clip);
    }
}
