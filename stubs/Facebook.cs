// Stand-in for the Facebook SDK (Facebook.Unity: FB.ShareLink and the result interfaces): headless and offline,
// for running the game's scripts under .NET. A share answers on the next frame: an "offline" error when there
// is no connection, else a post id.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public interface ILoginResult : IResult { }

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public static class FB
    {
        static int s_Posts;

        static FB() { EngineLoop.OnReset(() => { s_Posts = 0; }); }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            ShareResult result;
            if (Application.internetReachability == NetworkReachability.NotReachable) result = new ShareResult { Error = "offline", RawResult = "{\"error\":\"offline\"}" };
            else
            {
                string id = "post_" + (++s_Posts);
                result = new ShareResult { PostId = id, RawResult = "{\"id\":\"" + id + "\"}" };
            }
            Debug.Log("Facebook share: " + contentURL + (result.Error != null ? " failed: " + result.Error : result.Cancelled ? " cancelled" : " posted " + result.PostId));
            EngineLoop.After(0f, () => callback?.Invoke(result));
        }

        sealed class ShareResult : IShareResult
        {
            public string Error { get; set; }
            public bool Cancelled { get; set; }
            public string RawResult { get; set; }
            public string PostId { get; set; }
        }
    }
}
