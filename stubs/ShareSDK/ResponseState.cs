// Stand-in for ShareSDK's cn.sharesdk.unity3d.ResponseState: the state of a share result.
namespace cn.sharesdk.unity3d
{
    public enum ResponseState
    {
        Success,
        Fail,
    }
}
