// Does the part of Unity's scene and player loop: the objects, the scripts' wired fields, the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene by reflection: each public GameObject field of GameManager gets a new object,
/// stored as a panel under the field's name, and each Text field gets a Text. The listed pairs then
/// nest child panels under parents so a child shows only with its parent, and the named panels
/// start inactive. After the player, the tagged triggers and the camera, Start goes to the manager,
/// player and camera in that order. Frame sets deltaTime to 0.02 and sends Update, then LateUpdate,
/// to active objects. Wait runs Math.Round(seconds / 0.02) frames, so 6.1 s is 305.
/// </summary>
public class Scene
{
    public readonly GameManager manager;
    public readonly PlayerManager player;
    public readonly Dictionary<string, Collider> triggers = new Dictionary<string, Collider>();
    readonly Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();
    readonly GameObject[] behaviours;

    public Scene()
    {
        manager = new GameObject("GameManager").AddComponent<GameManager>();
        foreach (var field in typeof(GameManager).GetFields())
        {
            if (field.FieldType == typeof(GameObject))
                field.SetValue(manager, panels[field.Name] = new GameObject(field.Name));
            else if (field.FieldType == typeof(Text))
                field.SetValue(manager, new GameObject(field.Name).AddComponent<Text>());
        }
        foreach (var pair in "BG1Panel:BG1 BG11:BG1 BG22:BG1 BGAPanel:BGA BGBPanel:BGB BGCPanel:BGC BGDPanel:BGD".Split(' '))
            panels[pair.Split(':')[0]].transform.parent = panels[pair.Split(':')[1]].transform;
        manager.BD5Text.transform.parent = manager.BG5.transform;
        manager.BD6Text.transform.parent = manager.BG6.transform;
        foreach (var name in "BG1 BG2 BG3 BG4 BG5 BG6 BGA BGB BGC BGD BG22".Split(' '))
            panels[name].SetActive(false);

        player = new GameObject("Player").AddComponent<PlayerManager>();
        player.anim = player.gameObject.AddComponent<Animation>();
        player.rigBody = player.gameObject.AddComponent<Rigidbody>();
        foreach (var tag in "Door A B C D".Split(' '))
            triggers[tag] = new GameObject(tag) { tag = tag }.AddComponent<Collider>();

        var camera = new GameObject("Camera");
        Camera.main = camera.AddComponent<Camera>();
        camera.AddComponent<TarGetPlayer>().target = player.transform;

        behaviours = new[] { manager.gameObject, player.gameObject, camera };
        foreach (var behaviour in behaviours)
            behaviour.SendMessage("Start");
    }

    // Degrees, clockwise from +z seen from above.
    public double Heading => Math.Atan2(player.transform.forward.x, player.transform.forward.z) * 180 / Math.PI;

    public IEnumerable<string> Showing => panels.Values.Where(panel => panel.activeInHierarchy).Select(panel => panel.name);

    public void Frame()
    {
        Time.deltaTime = 0.02f;
        foreach (var message in new[] { "Update", "LateUpdate" })
            foreach (var behaviour in behaviours.Where(behaviour => behaviour.activeInHierarchy))
                behaviour.SendMessage(message);
    }

    public void Wait(float seconds)
    {
        for (var frames = Math.Round(seconds / 0.02); frames > 0; frames--)
            Frame();
    }

    // Presses the button wired to that GameManager method; false where there is none.
    public bool Click(string method)
    {
        var button = typeof(GameManager).GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        button?.Invoke(manager, null);
        return button != null;
    }

    // The player walks into the trigger with that tag, where it still stands.
    public bool Enter(string tag)
    {
        if (!triggers.TryGetValue(tag, out var trigger))
            return false;
        if (trigger.gameObject)
            player.gameObject.SendMessage("OnTriggerEnter", trigger);
        return true;
    }

    public void Walk(float horizontal, float vertical, float seconds)
    {
        Input.axes["Horizontal"] = horizontal;
        Input.axes["Vertical"] = vertical;
        Wait(seconds);
        Input.axes["Horizontal"] = Input.axes["Vertical"] = 0;
    }

    public void Scroll(float y)
    {
        Input.mouseScrollDelta = new Vector2 { y = y };
        Frame();
        Input.mouseScrollDelta = new Vector2();
    }
}
