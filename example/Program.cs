using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the level "Game 1" on the stand-in, taking the player's input from standard input, a line
/// at a time: a key name presses it for one frame, "click OBJECT METHOD" clicks that object's
/// button or pointer, "wait N" plays N seconds. After each line it prints what the player sees.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Debug.logged += message => Console.WriteLine("log: " + message);
        Game1.Register();
        Host.Open("Game 1");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            if (words[0] == "wait")
            {
                Host.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
            }
            else if (words[0] == "click")
            {
                Click(words[1], words[2]);
                Host.Frame();
            }
            else
            {
                Host.PressKey(Enum.Parse<KeyCode>(words[0]));
                Host.Frame();
            }
            Show();
        }
    }

    static void Click(string objectName, string method)
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.name == objectName)
            {
                t.SendMessage(method);
                return;
            }
        }
        Console.WriteLine("no active object " + objectName);
    }

    static void Show()
    {
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine("  [" + text.name + "] " + text.text);
        }
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.tag == "Player" || t.tag == "Enemy" || t.GetComponent<CameraFollow>() != null)
            {
                Console.WriteLine("  " + t.name + " at " + t.position);
            }
        }
        Console.WriteLine("  Coins: " + PlayerPrefs.GetInt("Coins"));
    }
}
