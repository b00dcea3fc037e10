/*
 * Fetches a recent tweet and its author over HTTP and passes the results to Writer. grabTweet runs
 * two blocking requests in turn. Both store into the shared response field, so each reply is
 * parsed into tweetList or user before the next request overwrites it. callPics is reached through
 * Writer.createMessage and relies on those two fields. It starts coroutines that download images
 * and hand them to Writer.displayPic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Threading.Tasks;
using System.Net.Http;
using System;
using UnityEngine.Networking;

public class netter : MonoBehaviour
{
    public Writer writer;

    private HttpClient client;
    public TextAsset testJson;
    public string apiRoot = "https://api.twitter.com";
    const string bearer = "YOUR_BEARER_TOKEN";
    HttpResponseMessage response;
    const string tweetID = "1543891695099490304";

    public TweetList tweetList = new TweetList();
    public User user = new User();
    private Texture tweetPic;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void grabTweet()
    {
        // getInfo has no await and blocks on Result, so response is already filled when it
        // returns.
        getInfo();
        tweetList = JsonUtility.FromJson<TweetList>(response.Content.ReadAsStringAsync().Result);
        // Only the first tweet is used; its author_id selects the user to look up, and this call
        // replaces response.
        getUser(tweetList.data[0].author_id);
        user = JsonUtility.FromJson<User>(response.Content.ReadAsStringAsync().Result);
        writer.createMessage(tweetList.data[0].text, user.screen_name);
    }

    public void callPics (GameObject tweetPic, GameObject userPic)
    {
        // Profile pictures are sized 100 square, while the post image below gets 400.
        StartCoroutine(getPic(user.profile_image_url_https, userPic, 100f));
        // The post's media key picks its entry; its url is filled because the query asks for
        // media.fields=url.
        var media = Array.Find(tweetList.includes.media, m => m.media_key == tweetList.data[0].attachments.media_keys[0]);
        if (media.url != null)
        {
            StartCoroutine(getPic(media.url, tweetPic, 400));
        }
    }

    private async Task getInfo()
    {
        using (client = new HttpClient())

        {
            Uri uri = new Uri(apiRoot + "/2/tweets/search/recent?query=cat%20has%3Aimages&tweet.fields=created_at&expansions=attachments.media_keys,author_id&media.fields=url");
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + bearer);
            // Blocks the calling thread until the reply arrives; the client is disposed when the
            // using block ends.
            response = client.GetAsync(uri).Result;

        }

    }

    private async Task getUser(string userID)
    {
        using (client = new HttpClient())

        {

            // The user lookup uses the v1.1 endpoint, whose screen_name and
            // profile_image_url_https fields match User.
            Uri uri = new Uri(apiRoot + "/1.1/users/show.json?user_id=" + userID);
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + bearer);
            response = client.GetAsync(uri).Result;

        }

    }

    IEnumerator getPic(string url, GameObject imageFrame, float size = 100f)
    {
        UnityWebRequest web = UnityWebRequestTexture.GetTexture(url);
        // Suspends the coroutine until the download finishes; on any result other than Success
        // nothing is shown.
        yield return web.SendWebRequest();
        if (web.result == UnityWebRequest.Result.Success)
        {
            Texture loadedImage = ((DownloadHandlerTexture) web.downloadHandler).texture;
            writer.displayPic(loadedImage, imageFrame.GetComponent<UnityEngine.UI.Image>(), size);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// These classes mirror the JSON field names that JsonUtility matches, so a renamed field is
    /// simply left unfilled.
    /// </summary>
    [Serializable]
    public class TweetList
    {
        public Data[] data;
        public Includes includes;
    }
    [Serializable]
    public class Data
    {
        public string id;
        public string text;
        public string author_id;
        public Attachments attachments;
    }
    [Serializable]
    public class Attachments
    {
        public string[] media_keys;
    }
    [Serializable]

    public class Includes
    {
        public Media[] media;
    }
    [Serializable]
    public class User
    {
        public string screen_name;
        public string profile_image_url_https;
    }
    [Serializable]

    public class Media
    {
        public string media_key;
        public string url;
    }
}
