// The host's part of the start: passes typed commands on to the engine stand-in as a player's clicks, keys
// and moves. One command a line:
//   click NAME   a button: the public method NAME of an active behaviour that has one, then a frame
//   key Escape   the key goes down for one frame
//   wait S       S seconds of frames
//   fps N        frames of 1/N s from now on (0.02 s at first); FixedUpdate keeps its 0.02 s step
//   move X Y Z   puts the player there
//   hit NAME D   the player's weapon hits NAME for D
//   touch NAME   the player walks into NAME's trigger
//   pref KEY N   writes an int PlayerPrefs key, as the weapons do with "amo1" and "amo2"
//   look         a line for each active object
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    static double frame = Engine.FixedStep;

    public static GameObject Find(string name) =>
        Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no " + name + " in this scene");

    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            case "click":
                var button = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(words[1], Type.EmptyTypes) != null)
                    ?? throw new ArgumentException("no button " + words[1]);
                Engine.Send(button.gameObject, words[1]);
                break;
            case "key":
                Engine.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                for (double t = 0; t < Number(1) - 0.001; t += frame)
                    Engine.Frame(frame);
                return;
            case "fps":
                frame = 1.0 / Number(1);
                return;
            case "move":
                Find("player").transform.position = new Vector3(Number(1), Number(2), Number(3));
                break;
            case "hit":
                Find(words[1]).GetComponent<HealthScript>().ApplyDamage(Number(2));
                break;
            case "touch":
                Engine.Send(Find(words[1]), "OnTriggerEnter", Find("player").GetComponent<Collider>());
                break;
            case "pref":
                PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
                break;
            case "look":
                foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
                    Console.WriteLine(string.Join(" ", new[] { o.name, Describe(o).Trim() }.Concat(Parameters(o)).Where(s => s != "")));
                return;
            default:
                throw new ArgumentException("unknown command: " + line);
        }
        Engine.Frame(frame);
    }

    static string Describe(GameObject o)
    {
        var p = o.transform.position;
        var q = o.transform.rotation;
        double heading = Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y)) * 180 / Math.PI;
        return (o.GetComponent<Text>() is Text t ? "text \"" + t.text + "\" " : "")
            + (o.GetComponent<Slider>() is Slider s ? "value " + s.value + " " : "")
            + (o.GetComponent<Image>() is Image i ? "sprite " + i.sprite + " " : "")
            + (o.GetComponent<AudioSource>() is AudioSource a && a.mute ? "muted " : "")
            + (p.x != 0 || p.y != 0 || p.z != 0 ? "at " + p + " facing " + Math.Round((heading + 360) % 360) : "");
    }

    static string[] Parameters(GameObject o) =>
        "OrgeWalk OrgeAttack OrgeDamage OrgeDeath RatWalk RatAttack RatDeath".Split(' ').Where(n => o.GetComponent<Animator>()?.GetBool(n) == true).ToArray();
}
