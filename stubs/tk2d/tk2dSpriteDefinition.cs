// Stand-in for 2D Toolkit tk2dSpriteDefinition: the definition of one sprite; only its name is kept.
public class tk2dSpriteDefinition
{
    public string name;
}
