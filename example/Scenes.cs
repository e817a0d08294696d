// The example's scenes, built in code as the Unity editor would hold them: only the objects and
// components that each scene's scripts look up or are handed, with no art.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Register()
    {
        // These names are what LoadScene looks up. Both menus share one builder and are told apart
        // by index.
        Scene("menu", () => Menu(1));
        Scene("menu 2", () => Menu(2));
        Scene("intro", Intro);
        Scene("death", Death);
        Scene("main", MainScene);
        Scene("outside", Outside);
    }

    static void Scene(string name, Action build) => EngineHost.scenes[name] = () =>
    {
        // Host.animate is cleared before each build, so a scene that sets no animation doesn't
        // keep running the previous scene's.
        Host.animate = null;
        build();
    };

    static GameObject Obj(string name, Vector3 position = default, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        // With no parent, the local position is the world position.
        o.transform.parent = parent?.transform;
        o.transform.localPosition = position;
        o.SetActive(active);
        return o;
    }

    static T Add<T>(GameObject o) where T : Component => o.AddComponent<T>();

    static transition Transition()
    {
        transition fade = Add<transition>(Obj("transition"));
        fade.color = new Color(0, 0, 0, 1);
        fade.transitionSpeed = 0.5f;
        fade.transitionSpeed_white = 0.5f;
        return fade;
    }

    static void Menu(int index)
    {
        Add<menuHost>(Obj("menuHost")).index = index;
        Transition();
        if (index == 1)
        {
            Add<blinkingText>(Obj("blinkingText")).delay = 0.5f;
        }
        // No line here makes speaker_music, and Fill can, so Fill must run before the Find.
        Host.Fill();
        if (index == 1)
        {
            GameObject.Find("speaker_music").GetComponent<AudioSource>().Play();
        }
    }

    static void Intro()
    {
        introMonologue intro = Add<introMonologue>(Obj("introMonologue"));
        intro.entries = Enumerable.Range(0, 13).Select(i => Obj("entry " + i, active: false)).ToArray();
        intro.range1 = 0.9f;
        intro.range2 = 1.1f;
        Host.Fill();
        // speaker_ambience is another field that only Fill supplies, so Play must follow it.
        intro.speaker_ambience.Play();
    }

    static void Death()
    {
        Add<deathScreen>(Obj("deathScreen"));
        Add<blinkingText>(Obj("blinkingText")).delay = 0.5f;
        Host.Fill();
    }
}
