// Stand-in for NGUI 3.x UITexture: a texture widget; only the UIWidget state (width) is used.
public class UITexture : UIWidget
{
}
