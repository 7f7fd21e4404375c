// Stand-in for 2D Toolkit tk2dSpriteAnimationClip: one animation clip; with no art it has only a name.
public class tk2dSpriteAnimationClip
{
    public string name;
}
