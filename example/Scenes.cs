// The two scenes that the scripts load, made in code as their scene files would make them: each object is
// named after the field that it fills. Art and sound are blank placeholders: a clip or a sprite is its name.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["Level1"] = Level1;
    }

    static void MainMenu()
    {
        var menu = Make("MainMenuManager").AddComponent<MainMenuManager>();
        menu.gameObject.AddComponent<AudioSource>();
        menu.buttonClickSound = new AudioClip { name = "click" };
        Fill(menu, "mainMenuPanel sound");
        menu.sound.AddComponent<Image>();
        menu.SoundOn = new Sprite { name = "SoundOn" };
        menu.SoundOff = new Sprite { name = "SoundOff" };
        menu.levelSelecionPanel.AddComponent<LevelSelectionManager>().LevelsButton =
            Enumerable.Range(1, 10).Select(i => Make("Level" + i, i == 1, menu.levelSelecionPanel)).ToArray();
        Make("music").AddComponent<AudioSource>();
    }

    // Where each level puts the player (LevelManagerScript.Start); each EnemyN group has its enemy near level N's.
    static readonly Vector3[] spawns = { new(70, 1.5f, 530), new(52, -3.7f, 403), new(48, -8, 265), new(47, -10, -20), new(3, -10, -80), new(-50, -17, -205), new(-42, -32, -498) };

    static void Level1()
    {
        var level = Make("LevelManagerScript").AddComponent<LevelManagerScript>();
        level.gameObject.AddComponent<AudioSource>();
        level.buttonClickSound = new AudioClip { name = "click" };
        level.buttonClickSound1 = new AudioClip { name = "gameover" };
        level.player = level.PlayerData = Make("player", false);
        level.player.tag = "Player";
        level.player.AddComponent<FPSPlayer>();
        level.player.AddComponent<Collider>();
        Fill(level, "radar canvas1 AllEnemy");
        level.bullet1 = Make("bullet1", true, level.canvas1).AddComponent<Text>();
        level.bullet2 = Make("bullet2", true, level.canvas1).AddComponent<Text>();
        level._HealthSlider = Make("_HealthSlider", true, level.canvas1).AddComponent<Slider>();

        // Ogres in the odd groups, rats in the even ones; Enemy7 holds the final boss.
        var groups = new[] { level.Enemy1, level.Enemy2, level.Enemy3, level.Enemy4, level.Enemy5, level.Enemy6, level.Enemy7 };
        GameObject boss = null;
        for (int i = 0; i < 7; i++)
        {
            groups[i].transform.parent = level.AllEnemy.transform;
            bool ogre = i % 2 == 0;
            var enemy = Make(i == 6 ? "Boss" : (ogre ? "Ogre" : "Rat") + (i + 1), true, groups[i]);
            enemy.transform.position = new Vector3(spawns[i].x + 12, spawns[i].y, spawns[i].z - 16);
            enemy.AddComponent<HealthScript>().finalBoss = i == 6;
            enemy.AddComponent<AudioSource>();
            enemy.AddComponent<NavMeshAgent>();
            var anim = enemy.AddComponent<Animator>();
            anim.eventWhile = ogre ? "OrgeAttack" : "RatAttack";
            anim.eventMessage = "ApplyDamageToPlayer";
            if (ogre)
                enemy.AddComponent<OrgeManager>().buttonClickSound = new AudioClip { name = "hit" };
            else
                enemy.AddComponent<RatManager>();
            boss = enemy;
        }

        var complete = level.levelCompleted7.AddComponent<Level7CompleteEnemy>();
        complete.gameObject.AddComponent<AudioSource>();
        complete.buttonClickSound = new AudioClip { name = "complete" };
        complete.player = level.player;
        complete.Enemy = level.Enemy7;
        complete.Canvas1 = level.canvas1;
        complete.boss2 = boss;
        Fill(complete, "");
        var antivirus = Make("Antivirus", true, level.levelCompleted7);
        antivirus.AddComponent<AntivirusPickup>();
        antivirus.AddComponent<Collider>();

        Fill(Make("ObjectivesONOFF").AddComponent<ObjectivesONOFF>(), "ObjectivesOn");
    }

    static GameObject Make(string name, bool active = true, GameObject parent = null)
    {
        var made = new GameObject(name);
        made.SetActive(active);
        made.transform.parent = parent?.transform;
        return made;
    }

    // An object for each GameObject field still empty, named after it; only those listed start active.
    static void Fill(MonoBehaviour behaviour, string active)
    {
        foreach (var field in behaviour.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(behaviour) == null))
            field.SetValue(behaviour, Make(field.Name, active.Split(' ').Contains(field.Name)));
    }
}
