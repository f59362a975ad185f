/*
 * Shared test helpers that drive Program step by step, look objects up by name and type, and read
 * or write private fields by reflection.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Game
{
    /// <summary>
    /// Both players are looked up by name on each access, so after a scene reload these properties
    /// return the new players.
    /// </summary>
    public static PlayerCharacter P1 { get { return Find<PlayerCharacter>("Player1"); } }
    public static PlayerCharacter P2 { get { return Find<PlayerCharacter>("Player2"); } }

    public static void Start()
    {
        Program.Start();
        // Every test that uses this starts with one step already run after Program.Start.
        Program.Run("1");
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    public static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static T Menu<T>() where T : AbstractMenu
    {
        return Object.FindObjectOfType<T>();
    }

    public static void Place(Component c, float x, float y)
    {
        c.transform.position = new Vector3(x, y, 0);
    }

    /// <summary>
    /// Clones the spawner's prefab directly, skipping the spawner's trigger, and steps once before
    /// reading the BaseEnemy.
    /// </summary>
    public static BaseEnemy Spawn(string spawner, float x, float y)
    {
        Transform enemy = Object.Instantiate(Find<Spawner>(spawner).Prefab);
        enemy.position = new Vector3(x, y, 0);
        Program.Run("1");
        return enemy.GetComponent<BaseEnemy>();
    }

    public static BaseItem[] Items(PlayerCharacter p)
    {
        return Get<BaseItem[]>(p, "items");
    }

    public static string[] Heard(System.Action act)
    {
        // The sounds are read as the entries added to AudioSource.played while act runs.
        int before = AudioSource.played.Count;
        act();
        return AudioSource.played.Skip(before).ToArray();
    }

    static FieldInfo Field(object o, string name)
    {
        // Walks from the runtime type up through its base types, so private fields declared on a
        // base class are found. A name found on no type reaches a null type and throws.
        for (System.Type t = o.GetType(); ; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null)
            {
                return f;
            }
        }
    }

    public static T Get<T>(object o, string field)
    {
        return (T)Field(o, field).GetValue(o);
    }

    public static void Set(object o, string field, object value)
    {
        Field(o, field).SetValue(o, value);
    }
}
