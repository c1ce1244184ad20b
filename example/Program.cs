// Plays the engine's part for the game's scripts on the UnityEngine stand-in: starts at the scene given
// (0 if none), runs a frame for each line of standard input and prints every live object after it.
//   Jump, Fire1, Vertical, -Vertical   buttons that go down in this frame and are let go in the next
//   move=X                             the player's horizontal velocity
//   touch=NAME                         a trigger contact of the player with the collider of NAME
//   wait=S                             S seconds of frames with nothing pressed
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Engine.scenes = Scenes.builders;
Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
Print();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    List<string> buttons = new List<string>();
    float wait = 0;
    GameObject player = GameObject.Find("Player");
    foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        string[] pair = word.Split('=');
        if (pair[0] == "move" && player)
        {
            player.rigidbody2D.velocity = new Vector2(float.Parse(pair[1]), player.rigidbody2D.velocity.y);
        }
        else if (pair[0] == "touch" && player && GameObject.Find(pair[1]))
        {
            player.SendMessage("OnTriggerEnter2D", GameObject.Find(pair[1]).collider2D);
        }
        else if (pair[0] == "wait")
        {
            wait = float.Parse(pair[1]);
        }
        else if (pair.Length == 1)
        {
            buttons.Add(word);
        }
    }
    Engine.Frame(buttons.ToArray());
    for (int frame = 0; frame < 1 + wait / Time.deltaTime && !Engine.quit; frame++)
    {
        Engine.Frame();
    }
    Console.WriteLine("after " + line);
    Print();
}

static void Print()
{
    foreach (GameObject obj in Engine.objects)
    {
        SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
        Collider2D collider = obj.collider2D;
        Transform parent = obj.transform.parent;
        Console.WriteLine(
            $"  {obj.name} layer={LayerMask.LayerToName(obj.layer)} pos={(Vector2)obj.transform.position} scale={obj.transform.localScale.x:0.##}"
            + (sprite ? $" sprite={sprite.sprite?.name} alpha={sprite.color.a:0.00} renderer={(sprite.enabled ? "on" : "off")}" : "")
            + (collider ? $" collider={(collider.enabled ? "on" : "off")}" : "")
            + (parent ? $" parent={parent.gameObject.name}" : "")
            + (obj.activeInHierarchy ? "" : " inactive"));
    }
}
