/*
 * Renders a fetched tweet: the button starts netter's fetch, netter calls createMessage with the
 * text and user name, and the downloaded pictures come back through displayPic.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Writer : MonoBehaviour
{
    public GameObject tweetUI;
    public TMP_InputField txtInput;
    public Button button;

    void Start()
    {

        button.onClick.AddListener(() => {
            FindObjectOfType<netter>().grabTweet();
            });
  
    }

    // Update is called once per frame
    void Update()
    {   
        
    }

    public void createMessage(string msg, string userName)
    {
        // Removes any earlier tweet instance under the canvas, so repeated clicks replace it
        // rather than stack copies.
        Destroy(GameObject.Find("Canvas/Tweet(Clone)"));
        GameObject Message = Instantiate(tweetUI, FindObjectOfType<Canvas>().transform);
        Message.GetComponentInChildren<TextMeshProUGUI>().text = msg;
        Message.transform.Find("nametag/username").GetComponent<TextMeshProUGUI>().text = userName;
        FindObjectOfType<netter>().callPics(Message.transform.Find("Image").gameObject, Message.transform.Find("ProfilePic").gameObject);
    }

    public void displayPic (Texture tex, Image img, float size)
    {
        // The sprite spans the whole texture with its pivot at the bottom-left, and the cast
        // requires tex to be a Texture2D.
        Sprite sprite = Sprite.Create((Texture2D)tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
        img.sprite = sprite;
        // Forces a square frame; for example, a size of 100 gives 100 by 100.
        img.rectTransform.sizeDelta = Vector2.one * size;
    }

}
