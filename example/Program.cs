// The start: builds the scene, then reads one user action a line from standard input:
//   click PATH METHOD [ARG]   sends METHOD (with ARG) to the object, then runs a frame
//   frames N                  runs N frames, about 16 ms each
//   show PATH                 prints the object's active state, and its labels and buttons
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scene.Build(args.Length > 0 ? args[0] : "http://127.0.0.1:8080");
        Host.Frame();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
            if (words.Length < 2)
            {
                continue;
            }

            Console.WriteLine("> " + line);
            GameObject target = GameObject.Find(words[1]);
            if (words[0] == "frames")
            {
                for (int i = 0; i < int.Parse(words[1]); i++)
                {
                    Host.Frame();
                    Thread.Sleep(16);
                }
            }
            else if (target == null)
            {
                Console.WriteLine("No object at " + words[1]);
            }
            else if (words[0] == "click")
            {
                target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
                Host.Frame();
            }
            else if (words[0] == "show")
            {
                Show(target);
            }
        }
    }

    static void Show(GameObject target)
    {
        Console.WriteLine($"{PathOf(target.transform)} active={target.activeInHierarchy}");
        foreach (UILabel label in target.transform.GetComponentsInChildren<UILabel>(true))
        {
            Console.WriteLine($"  {PathOf(label.transform)}{(label.gameObject.activeInHierarchy ? "" : " (hidden)")}: {label.text}");
        }
        foreach (UIButton button in target.transform.GetComponentsInChildren<UIButton>(true))
        {
            Console.WriteLine($"  {PathOf(button.transform)} enabled={button.isEnabled}");
        }
    }

    static string PathOf(Transform transform)
    {
        return transform.parent == null ? "/" + transform.name : PathOf(transform.parent) + "/" + transform.name;
    }
}
