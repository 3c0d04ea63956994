// The start: what Unity does for the game — register the scenes, load the first, run the device loop.
using System;
using UnityEngine;

Scenes.Register ();
Host.Status = () => "state: " + GameManager.Instance.GetCurrentGameState ();
Host.LoadScene (0);
Host.Run (Console.In, Console.Out);
