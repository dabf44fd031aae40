using System;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient;

/// <summary>
/// The videos screen's data and the web view that plays a video. The server keeps the videos in
/// BigDB, table "Videos", object "current": in "List" one object per video (Id, Url, ImageUrl,
/// ViewCount).
/// </summary>
public class WebViewManager
{
    /// <summary>
    /// What the videos screen shows of one video.
    /// </summary>
    public class VideoInfo
    {
        public string videoId;
        public string url;
        public string imageUrl;
        public long viewCount;
    }

    /// <summary>
    /// The videos on offer; videoIDList stays null until they are loaded.
    /// </summary>
    public class VideoConfigure
    {
        public List<string> videoIDList;
        public List<VideoInfo> videos = new List<VideoInfo>();
    }

    private static WebViewManager _instance;
    public static WebViewManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new WebViewManager();
            }
            return _instance;
        }
    }

    public VideoConfigure videoConfigure = new VideoConfigure();

    /// <summary>
    /// Loads the videos on offer.
    /// </summary>
    public void InitAfterLogin()
    {
        videoConfigure = new VideoConfigure();
        DataManager.Instance.Client.BigDB.Load("Videos", "current", delegate (DatabaseObject result)
        {
            VideoConfigure loaded = new VideoConfigure();
            List<string> ids = new List<string>();
            DatabaseArray list = result == null ? null : result.GetArray("List");
            for (int i = 0; list != null && i < list.Count; i++)
            {
                DatabaseObject video = list.GetObject(i);
                VideoInfo info = new VideoInfo();
                info.videoId = video.GetString("Id", string.Empty);
                info.url = video.GetString("Url", string.Empty);
                info.imageUrl = video.GetString("ImageUrl", null);
                info.viewCount = video.GetLong("ViewCount", 0);
                loaded.videos.Add(info);
                ids.Add(info.videoId);
            }
            loaded.videoIDList = ids;
            videoConfigure = loaded;
        }, delegate (PlayerIOError error)
        {
            LogHelper.Instance.Log("Videos: " + error.Message);
        });
    }

    /// <summary>
    /// Hands the video's info to done on the next frame.
    /// </summary>
    public IEnumerator LoadVideoInfo(int index, Action<VideoInfo> done)
    {
        yield return null;
        done(videoConfigure.videos[index]);
    }

    /// <summary>
    /// Plays the video in the device's web view.
    /// </summary>
    public void ShowView(int index)
    {
        Device.WebView.Show(videoConfigure.videos[index].url);
    }
}
