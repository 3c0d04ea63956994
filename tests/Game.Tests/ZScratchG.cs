using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

public class ZScratchG : World
{
	readonly ITestOutputHelper o;
	public ZScratchG (ITestOutputHelper o) { this.o = o; }
	void P (string s) => o.WriteLine (s);
	string St () { var d = Play.Dragon; var a = d.GetComponent<Animator>(); return $"t={Time.time:0.0} pos={d.transform.position} vel={d.DragonModel.velocity.magnitude:0.0} fly={d.IsFlaying} land={d.IsLanding} ff={d.FlyForce} anim={d.ModelAnimationController.DragonAimation}"; }

	[Fact]
	public void Probe2 ()
	{
		Play.Start (2);
		var d = Play.Dragon; var cam = Camera.main;
		P (St () + " rot=" + d.transform.eulerAngles + " dist=" + cam.GetComponent<SmoothFollow>().myDistance);
		Host.Drag (150, 100, 150, 220, 2);
		P (St () + " rot=" + d.transform.eulerAngles+ " dist=" + cam.GetComponent<SmoothFollow>().myDistance);
		Host.Wait (1);
		P (St () + " rot=" + d.transform.eulerAngles+ " dist=" + cam.GetComponent<SmoothFollow>().myDistance);
		Host.Drag (150, 100, 270, 150, 2);
		P (St () + " rot=" + d.transform.eulerAngles+ " cam=" + cam.transform.position);
		Host.Drag (150, 100, 150, 0, 2);
		P (St () + " rot=" + d.transform.eulerAngles+ " dist=" + cam.GetComponent<SmoothFollow>().myDistance);
		Input.SetAxis ("Lift", 1); Host.Wait (1); P (St ());
		Input.SetAxis ("Lift", -1);
		for (int i = 0; i < 14 && d.IsFlaying; i++) { Host.Wait (1); P (St ()); }
		Input.SetAxis ("Lift", 0);
		Host.Wait (1); P (St ());
		Host.Drag (150, 100, 150, 220, 2);
		P (St () + " rot=" + d.transform.eulerAngles);
		Host.Wait (0.1f); P (St ());
		P (string.Join ("\n", Host.Log.Where (l => l.StartsWith ("ERROR")).Distinct ()));
	}

	void TapAt (Vector3 w) { var p = Camera.main.WorldToScreenPoint (w); P ("tap " + p); Host.Tap (p.x, p.y); }
	[Fact]
	public void Probe3 ()
	{
		Play.Start (4);
		var d = Play.Dragon;
		var v = GameObject.Find ("Villager0(Clone)") ?? GameObject.FindWithTag ("NormalHuman");
		P (v.name + " " + v.transform.position + " " + St ());
		TapAt (v.transform.position + Vector3.up * 2);
		Host.Wait (0.4f);
		P (St () + " " + string.Join (",", Host.TakeLog ()));
		Host.Wait (2);
		P (St () + " " + string.Join (",", Host.TakeLog ()));
		P (Host.ScreenText ());
		P ("run " + string.Join (",", GameObject.FindObjectsOfType<MovementAI> ().Select (m => m.runningMode)));
		TapAt (d.transform.position + d.transform.forward * 60 - Vector3.up * d.transform.position.y);
		Host.Wait (2);
		P (St () + " " + string.Join (",", Host.TakeLog ()));
		P ("run " + string.Join (",", GameObject.FindObjectsOfType<MovementAI> ().Select (m => m.runningMode)));
		P (string.Join (",", GameObject.FindObjectsOfType<Transform> ().Where (t => t.parent == null).Select (t => t.name)));
		Input.SetKeyDown (KeyCode.Space); Host.Wait (2);
		P (St () + " " + string.Join (",", Host.TakeLog ()));
		P (string.Join ("\n", Host.Log.Where (l => l.StartsWith ("ERROR")).Distinct ()));
	}

	[Fact]
	public void Probe5 ()
	{
		Play.Start (4);
		var d = Play.Dragon;
		var v = GameObject.FindGameObjectsWithTag ("NormalHuman").OrderBy (x => x.transform.position.z).Last ();
		var p = Camera.main.WorldToScreenPoint (v.transform.position + Vector3.up * 2);
		P (v.name + " " + v.transform.position + " " + p + " " + St ());
		Host.Tap (p.x, p.y); Host.Tap (p.x, p.y);
		for (int i = 0; i < 30; i++) { Host.Wait (0.2f); P (St () + " grab=" + d.isGrabbingTarget + " ts=" + Time.timeScale + " cam=" + Camera.main.GetComponent<SmoothFollow>().enabled + " v=" + (v ? v.transform.position.ToString() : "dead") + " " + string.Join (",", Host.TakeLog ())); }
		P (Host.ScreenText ());
		P (string.Join ("\n", Host.Log.Where (l => l.StartsWith ("ERROR")).Distinct ()));
	}

	void Land () { Input.SetAxis ("Lift", -1); for (int i = 0; i < 40 && Play.Dragon.IsFlaying; i++) Host.Wait (0.5f); Input.SetAxis ("Lift", 0); Host.Wait (1.5f); }
	[Fact]
	public void Probe4 ()
	{
		Play.Start (5);
		var d = Play.Dragon;
		Land ();
		P (St () + " " + Variables.currentMissionCount);
		Host.Drag (150, 100, 150, 220, 1.6f);
		Host.Wait (1.5f);
		P (St () + " near=" + Variables.isNear + " " + Host.ScreenText ());
		for (int i = 0; i < 8; i++) {
			bool ok = Host.Click ("btn_LandAttack");
			P ("click " + ok + " " + d.ModelAnimationController.DragonAimation + " cur=" + d.GetComponent<Animator>().currentStateName);
			Host.Wait (1.2f);
			P (St () + " " + string.Join (",", Host.TakeLog ()) + " enemy=" + GameObject.Find("HUD").transform.Find("EnemyHealthPanel/EnemyHealth").GetComponent<Image>().fillAmount+ " health=" + GameObject.Find("HUD").transform.Find("PlayerHealth").GetComponent<Image>().fillAmount);
		}
		P (Host.ScreenText ());
		P (string.Join ("\n", Host.Log.Where (l => l.StartsWith ("ERROR")).Distinct ()));
	}

	[Fact]
	public void Probe1 ()
	{
		Play.Preview (3);
		P (Host.ScreenText ());
		P (string.Join ("\n", Host.Log));
		P (St ());
		Play.Skip ();
		P (Host.ScreenText ());
		P (St ());
		Input.SetAxis ("Lift", -1);
		for (int i = 0; i < 12; i++) { Host.Wait (1); P (St ()); }
		Input.SetAxis ("Lift", 0);
		P (string.Join ("\n", Host.Log.Where (l => l.StartsWith ("ERROR")).Distinct ()));
	}
}
