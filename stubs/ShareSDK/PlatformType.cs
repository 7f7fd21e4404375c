// Stand-in for ShareSDK's cn.sharesdk.unity3d.PlatformType: the share platform. src only names the
// type (Share.ShareResultHandler's parameter), so no platforms are listed.
namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
    }
}
