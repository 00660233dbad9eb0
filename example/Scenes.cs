/*
 * Builds each scene's objects when the engine loads it by name. Game assembles the manager, house,
 * player, camera, ghost and lose objects; MainMenu builds a menu object whose event calls the
 * loader's loadGame; any other name gets only an object with ResetGame. Templates go through
 * Engine.Prefab, so they take no part in frames and only their Instantiate copies do. Make places
 * every object relative to its parent and adds a sprite renderer and box collider on request.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds each scene with the objects, prefabs and inspector values that the
/// editor held. A room is 1×1 and room (row i, column j) sits at (j, -i).
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Play.Start installs this as Engine.BuildScene, and Engine.Load calls it after clearing the
    /// old scene. Each GameObject made here registers itself with the engine in its constructor.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "Game")
        {
            Game();
        }
        else if (scene == "MainMenu")
        {
            var menu = new GameObject("MainMenu");
            var loader = menu.AddComponent<sceneLoader>();
            loader.gameSceneName = "Game";
            menu.AddComponent<openURL>();
            var ui = menu.AddComponent<unityevent>();
            ui.ue = new UnityEvent();
            ui.ue.AddListener(loader.loadGame);
        }
        else
        {
            // Any other name, such as the WinGhost that the lose object's loader names, gets only
            // this one object.
            new GameObject(scene).AddComponent<ResetGame>();
        }
    }

    static void Game()
    {
        var gm = new GameObject("GameManager").AddComponent<GameManager>();
        gm.CamMoveAmount = 1;
        gm.CamAnimationDuration = 0.3f;
        gm.chests = new List<Chest>();
        gm.chestPrefab = ChestPrefab();
        // The decoration prefab has a sprite but no collider, because Make adds one only for a
        // positive width.
        gm.decorations = new[] { Engine.Prefab(Make("decoration", null, 0, 0, "decoration")) };
        gm.Candelabro = CandelabroPrefab();
        gm.emptyOrProp = 100;
        gm.decorationOrChest = 80;
        gm.ChestsWithKey = 1;
        gm.VelaApagada = new Sprite("vela apagada");
        gm.VelaPrendida = new Sprite("vela prendida");

        var house = new GameObject("House").AddComponent<houseSetup>();
        house.roomWidth = 3;
        house.roomHeight = 2;
        house.minimapCam = new GameObject("MinimapCamera").transform;
        house.room = RoomPrefab();

        var canvas = new GameObject("Canvas").transform;
        // The player starts at the origin, the centre of room (row 0, column 0), with a 0.1 square
        // collider.
        var player = Make("Player", null, 0, 0, null, 0.1f);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<PlayerMov>().speed = 1;
        var human = player.AddComponent<playerBehaviour>();
        Make("human", player.transform, 0, 0, "human").AddComponent<Animator>();
        human.MeterOverlay = Make("MeterOverlay", canvas, 0, 0);
        human.MeterBar = Make("MeterBar", canvas, 0, 0);
        foreach (var meter in new[] { human.MeterOverlay, human.MeterBar })
        {
            meter.AddComponent<Image>();
            meter.SetActive(false);
        }
        // Play.Status prints this text as the items value.
        human.ItemsAmount = Make("ItemsAmount", canvas, 0, 0).AddComponent<TextMeshProUGUI>();

        var cam = Make("Main Camera", null, 0, 0);
        // z is -10, but Overlap compares only x and y, so the camera's children can still meet the
        // player.
        cam.transform.position = new Vector3(0, 0, -10);
        var sides = new[] { CameraMovementTrigger.WhichTrigger.UpTrigger, CameraMovementTrigger.WhichTrigger.DownTrigger, CameraMovementTrigger.WhichTrigger.RightTrigger, CameraMovementTrigger.WhichTrigger.LeftTrigger };
        // Each trigger sits 0.6 from the camera, just past a room's 0.5 half-width, and is thin
        // across its side. The up trigger at (0, 0.6) gets a 1 × 0.1 box, and the right trigger at
        // (0.6, 0) gets a 0.1 × 1 box.
        float[] x = { 0, 0, 0.6f, -0.6f }, y = { 0.6f, -0.6f, 0, 0 };
        for (int i = 0; i < 4; i++)
        {
            var trigger = Make(sides[i].ToString(), cam.transform, x[i], y[i], null, x[i] == 0 ? 1 : 0.1f, x[i] == 0 ? 0.1f : 1);
            trigger.AddComponent<CameraMovementTrigger>().whichTrigger = sides[i];
        }

        // (2, -1) is the centre of the room at row 1, column 2 under the layout rule.
        var ghost = Make("Ghost", null, 2, -1, null, 0.3f);
        var spirit = ghost.AddComponent<ghostBehaviour>();
        ghost.AddComponent<MeshRenderer>();
        spirit.ghostBomb = Engine.Prefab(Make("doppel", null, 0, 0, "doppel", 0.3f));
        spirit.ghostBomb.AddComponent<doppelBehaviour>();
        spirit.warning = Make("Warning", canvas, 0, 0).AddComponent<Image>();
        spirit.warning.enabled = false;
        var energy = Make("EnergyBar", canvas, 0, 0);
        energy.AddComponent<barBehaviour>();
        Make("frame", energy.transform, 0, 0).AddComponent<Image>();
        Make("bar", energy.transform, 0, 0).AddComponent<Image>();

        // Play.Status reads the alpha of GetChild(0)'s SpriteRenderer here, so the overlay made
        // last must stay LoseManager's first child.
        var lose = new GameObject("LoseManager");
        lose.AddComponent<loseManager>().speed = 1;
        lose.AddComponent<sceneLoader>().gameSceneName = "WinGhost";
        Make("overlay", lose.transform, 0, 0, "overlay");
    }

    /// <summary>
    /// Children: N, S, W, E (each with wall and frame), puertas with the doors N, S, W, E, radar,
    /// then two spawn points.
    /// </summary>
    static GameObject RoomPrefab()
    {
        // The room is marked as a prefab before any children are added. Every child below it stays
        // out of the scene as well, because InScene checks the root object.
        var room = Engine.Prefab(new GameObject("room"));
        room.AddComponent<roomSetup>();
        string[] sides = { "N", "S", "W", "E" };
        float[] x = { 0, 0, -0.5f, 0.5f }, y = { 0.5f, -0.5f, 0, 0 };
        for (int i = 0; i < 4; i++)
        {
            // Walls and frames get sprites but no colliders.
            var side = Make(sides[i], room.transform, x[i], y[i]);
            Make("wall", side.transform, 0, 0, "wall");
            Make("frame", side.transform, 0, 0, "frame");
        }
        var puertas = Make("puertas", room.transform, 0, 0);
        for (int i = 0; i < 4; i++)
        {
            // The door sits just inside the edge; its Door child lies inside the neighbour's twin.
            var door = Make("door " + sides[i], puertas.transform, x[i] * 0.9f, y[i] * 0.9f, "door", x[i] == 0 ? 0.6f : 0.1f, x[i] == 0 ? 0.1f : 0.6f);
            door.tag = "Door";
            door.AddComponent<doorConnect>();
            // For N, the door sits at y 0.45 and its twin at 0.55. The room above, centred at y 1,
            // puts its S door at 0.55 and that door's twin at 0.45, so each twin lands on the
            // other room's door.
            Make("twin", door.transform, x[i] * 0.2f, y[i] * 0.2f, null, 0.05f).AddComponent<Door>();
            // Instantiate copies activeSelf, so every room copy starts with its doors inactive
            // too.
            door.SetActive(false);
        }
        // The 1 × 1 box covers the whole room.
        Make("radar", room.transform, 0, 0, "radar", 1).AddComponent<floorDetect>();
        Make("spawn", room.transform, -0.25f, 0.2f).AddComponent<SpawnDecoration>();
        Make("spawn", room.transform, 0.25f, -0.2f).AddComponent<SpawnDecoration>();
        return room;
    }

    static GameObject ChestPrefab()
    {
        // The "" sprite gives a SpriteRenderer with no sprite, which Play.Show skips until one is
        // assigned.
        var chest = Engine.Prefab(Make("chest", null, 0, 0, "", 0.2f));
        chest.tag = "Chest";
        chest.AddComponent<Chest>().ChestTypes = new List<InteractableDecoration>
        {
            new InteractableDecoration
            {
                ClosedSprite = new Sprite("chest closed"),
                OpenedSprite = new Sprite("chest opened"),
                WithKeySprite = new Sprite("chest with key"),
                WithVelaSprite = new Sprite("chest with vela"),
                WithLighterSprite = new Sprite("chest with lighter"),
            },
        };
        return chest;
    }

    static GameObject CandelabroPrefab()
    {
        var candelabro = Engine.Prefab(Make("candelabro", null, 0, 0, "candelabro", 0.2f));
        candelabro.tag = "Chandelier";
        for (int i = 0; i < 2; i++)
        {
            // i = 0 puts the first slot at x -0.05 and marks it imCandelabroOne; i = 1 puts the
            // second slot at x 0.05.
            var slot = Make("vela " + (i + 1), candelabro.transform, i * 0.1f - 0.05f, 0.1f, "");
            slot.AddComponent<SetGMCandelabro>().imCandelabroOne = i == 0;
        }
        return candelabro;
    }

    /// <summary>
    /// An object at that local position; a sprite name ("" for an empty slot) adds a
    /// SpriteRenderer, and a width a BoxCollider2D (square unless a height is given).
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y, string sprite = null, float width = 0, float height = 0)
    {
        var go = new GameObject(name);
        // The new object starts at the origin, so setting the parent keeps it there. The
        // localPosition below then places it relative to that parent.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        if (sprite != null)
        {
            go.AddComponent<SpriteRenderer>().sprite = sprite == "" ? null : new Sprite(sprite);
        }
        if (width > 0)
        {
            // A width alone gives a square, so width 0.3 makes a 0.3 × 0.3 box.
            go.AddComponent<BoxCollider2D>().size = new Vector2(width, height > 0 ? height : width);
        }
        return go;
    }
}
