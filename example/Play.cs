using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a player does to the running game: hold inputs for frames, press a UI button, look at the
/// screen.
/// </summary>
public static class Play
{
    /// <summary>
    /// Builds the scene; a seed makes the house and the props repeat.
    /// </summary>
    public static void Start(string scene, int? seed = null)
    {
        if (seed.HasValue)
        {
            UnityEngine.Random.InitState(seed.Value);
        }
        Engine.BuildScene = Scenes.Build;
        Engine.Load(scene);
    }

    /// <summary>
    /// Holds each input ("name" is 1, or "name=value") for that many frames, then releases it.
    /// </summary>
    public static void Hold(int frames, params string[] inputs)
    {
        foreach (var input in inputs)
        {
            var parts = input.Split('=');
            Input.Set(parts[0], parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 1);
        }
        for (int i = 0; i < frames; i++)
        {
            Engine.Step();
        }
        foreach (var input in inputs)
        {
            Input.Set(input.Split('=')[0], 0);
        }
    }

    /// <summary>
    /// Calls that public method on the first behaviour of the scene that has it, as a UI button
    /// would, and runs the frame.
    /// </summary>
    public static void Click(string method)
    {
        var button = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
            .FirstOrDefault(b => b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
        if (button == null)
        {
            Console.WriteLine("no button calls " + method);
            return;
        }
        button.GetType().GetMethod(method).Invoke(button, null);
        Engine.Step();
    }

    public static string Status()
    {
        var status = string.Format(CultureInfo.InvariantCulture, "t={0:F2} scene={1}", Time.time, Engine.scene);
        var player = Find<playerBehaviour>();
        var ghost = Find<ghostBehaviour>();
        if (player == null || ghost == null)
        {
            return status;
        }
        return status + string.Format(CultureInfo.InvariantCulture, " player={0} items={1} camera={2} ghost={3} energy={4:F2} overlay={5:F2}",
            (Vector2)player.transform.position, player.ItemsAmount.text, Find<CameraMovementTrigger>().transform.parent.position,
            (Vector2)ghost.transform.position, ghost.Energy, Find<loseManager>().transform.GetChild(0).GetComponent<SpriteRenderer>().color.a);
    }

    /// <summary>
    /// Each visible sprite, mesh, image and text, with its object's name and position.
    /// </summary>
    public static string Show()
    {
        var sprites = UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.enabled && r.sprite)
            .Select(r => "sprite " + r.sprite.name + " " + r.gameObject.name + " " + (Vector2)r.transform.position);
        var meshes = UnityEngine.Object.FindObjectsOfType<MeshRenderer>().Where(r => r.enabled)
            .Select(r => "mesh " + r.gameObject.name + " " + (Vector2)r.transform.position);
        var images = UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.enabled)
            .Select(i => "image " + i.gameObject.name);
        var texts = UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>().Select(t => "text " + t.gameObject.name + " " + t.text);
        return string.Join(Environment.NewLine, sprites.Concat(meshes).Concat(images).Concat(texts));
    }

    public static T Find<T>() => UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();
}
