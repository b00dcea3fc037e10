/*
 * Builds a scene by hand: a Canvas holding a Writer, a netter and a button, plus a detached Tweet
 * template with text and image children. It starts the local posts server, runs Writer's Start,
 * presses the button once, then prints the cloned card's texts and each frame's texture size
 * against its frame size.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

GameObject.Destroy(GameObject.Find("Canvas")); // a new scene
var canvas = Add("Canvas");
canvas.AddComponent<Canvas>();
var tweet = Add("Tweet");
GameObject.Destroy(tweet); // a prefab, out of the scene
Add("Text", tweet).AddComponent<TextMeshProUGUI>();
Add("username", Add("nametag", tweet)).AddComponent<TextMeshProUGUI>();
Add("Image", tweet).AddComponent<Image>();
Add("ProfilePic", tweet).AddComponent<Image>();
var writer = canvas.AddComponent<Writer>();
writer.tweetUI = tweet;
writer.button = Add("Button", canvas).AddComponent<Button>();
var net = canvas.AddComponent<netter>();
net.writer = writer;
net.apiRoot = TwitterApi.Serve(args.FirstOrDefault() ?? "stubs/posts.json");
// Start is non-public, so reflection calls it, before the click.
typeof(Writer).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(writer, null);
writer.button.onClick.Invoke();

// A missing card makes .transform throw here.
var card = GameObject.Find("Canvas/Tweet(Clone)").transform;
foreach (var text in new[] { "Text", "nametag/username" })
    Console.WriteLine(card.Find(text).GetComponent<TextMeshProUGUI>().text);
foreach (var frame in new[] { "ProfilePic", "Image" })
{
    var image = card.Find(frame).GetComponent<Image>();
    var size = image.rectTransform.sizeDelta;
    Console.WriteLine(frame + (image.sprite == null ? ": no picture" : $": {image.sprite.texture.width}x{image.sprite.texture.height} in {size.x}x{size.y}"));
}

static GameObject Add(string name, GameObject parent = null) => new GameObject(name, parent?.transform);
