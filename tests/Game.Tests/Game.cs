using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as a fresh process would, through the start's own scenes.</summary>
static class Game
{
    static TcpListener promo;

    /// <summary>The game's statics as at start-up, an empty host, a new prefs folder, no promotion server.</summary>
    public static void Fresh()
    {
        foreach (var type in typeof(StartUpScript).Assembly.GetTypes())
        {
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly)
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (type.TypeInitializer != null && !type.ContainsGenericParameters)
                RunAgain(type.TypeInitializer);
        }
        promo?.Stop();
        promo = null;
        Environment.SetEnvironmentVariable("WWW_PROXY", "http://127.0.0.1:9");
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
        Host.Reset();
    }

    /// <summary>Runs a type initializer again: reflection's Invoke of one does nothing on .NET 10.</summary>
    static void RunAgain(ConstructorInfo initializer)
    {
        var method = new System.Reflection.Emit.DynamicMethod("cctor", null, null, initializer.DeclaringType.Module, true);
        var il = method.GetILGenerator();
        il.Emit(System.Reflection.Emit.OpCodes.Call, initializer);
        il.Emit(System.Reflection.Emit.OpCodes.Ret);
        method.Invoke(null, null);
    }

    /// <summary>Serves a folder (the promotion server stand-in's own data by default) as promo.example.</summary>
    public static void Promo(string folder = null)
    {
        promo = PromoServerProgram.Serve(0, folder ?? Path.Combine(AppContext.BaseDirectory, "data"));
        Environment.SetEnvironmentVariable("WWW_PROXY", "http://127.0.0.1:" + ((IPEndPoint)promo.LocalEndpoint).Port);
    }

    /// <summary>The start's scenes, registered in build order, with the given one loaded.</summary>
    public static void Start(int scene = 0)
    {
        Scenes.Register();
        Application.LoadLevel(scene);
        Host.Frame();
    }

    /// <summary>A scene-less object carrying the real component.</summary>
    public static T With<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name).AddComponent<T>();
}
