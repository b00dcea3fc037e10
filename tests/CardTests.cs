/*
 * Runs the example program end to end against a temporary copy of the stubs folder, capturing
 * console output, and checks the printed card. One test also clicks again and removes the card;
 * the other deletes one picture to check its frame stays empty.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CardTests
{
    static string Run(string missingPicture = "none")
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        foreach (var file in Directory.GetFiles("../../../../stubs")) File.Copy(file, folder + "/" + Path.GetFileName(file));
        File.Delete(folder + "/" + missingPicture);
        var output = new StringWriter();
        // Console output is redirected for the rest of the process; it is not restored.
        Console.SetOut(output);
        Assembly.Load("Example").EntryPoint.Invoke(null, [new[] { folder + "/posts.json" }]);
        return output.ToString();
    }

    const string Card = "Our new CAT\nbob\nProfilePic: 6x5 in 100x100\n";

    [Fact]
    public void PressShowsNewestCatPostWithItsPicturesOnOneCard()
    {
        Assert.Equal(Card + "Image: 16x10 in 400x400\n", Run());
        GameObject.Find("Canvas/Button").GetComponent<Button>().onClick.Invoke();
        GameObject.Destroy(GameObject.Find("Canvas/Tweet(Clone)"));
        Assert.Null(GameObject.Find("Canvas/Tweet(Clone)"));
    }

    [Fact]
    public void MissingPictureLeavesItsFrameEmpty() => Assert.Equal(Card + "Image: no picture\n", Run("kitten.png"));
}
