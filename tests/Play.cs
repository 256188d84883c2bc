using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The stand-in holds one world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What a player does on the example's scene.
static class Play
{
    // No test reaches the update server named in WebVersion: it points at a closed port here.
    [ModuleInitializer]
    internal static void PointWebAtThisMachine()
    {
        // A module initializer runs once before any test, so every scene's web check fails fast on
        // this machine.
        Environment.SetEnvironmentVariable("WEB_BASE_URL", "http://127.0.0.1:" + FreePort());
    }

    public static int FreePort()
    {
        // Port 0 lets the system choose a free port. Stopping the listener leaves nothing
        // listening on that port.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public static Scene Start()
    {
        Scene scene = new Scene();
        scene.Frames(1);
        return scene;
    }

    // A hero button in the character panel opened from a slot or link.
    public static void Choose(Scene scene, Action openPannel, CharacterData hero)
    {
        openPannel();
        scene.cp.SelectCharacter(hero);
    }

    // Press on a hero (MouseON), hold the button for some frames of 0.1 s, let go.
    public static void Hold(Scene scene, Action mouseOn, Action mouseOff, int frames)
    {
        // MouseON comes before the button goes down, and MouseOFF only after a frame with it
        // released.
        mouseOn();
        Input.SetMouseButton(0, true);
        scene.Frames(frames);
        Input.SetMouseButton(0, false);
        scene.Frames(1);
        mouseOff();
    }
}
