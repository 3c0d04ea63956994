using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;
using Object = UnityEngine.Object;

public class GameplayEndTests : World
{
	readonly ITestOutputHelper o;
	public GameplayEndTests (ITestOutputHelper o) { this.o = o; }
	void P (string s) => o.WriteLine (s);
	string St () { var d = Play.Dragon; return $"t={Time.time:0.0} pos={d.transform.position} vel={d.DragonModel.velocity.magnitude:0.0} fly={d.IsFlaying} land={d.IsLanding} ff={d.FlyForce} anim={d.ModelAnimationController.DragonAimation} hp={GameObject.Find("PlayerHealth").GetComponent<Image>().fillAmount:0.00} near={Variables.isNear} dead={d.isDead}"; }

	[Fact]
	public void Scratch ()
	{
		Play.Start (5);
		P (St ());
		Input.SetAxis ("Lift", -1);
		Host.Wait (6.5f);
		Input.SetAxis ("Lift", 0);
		for (int i = 0; i < 8; i++) { Host.Wait (1); P (St ()); }
		foreach (var e in Object.FindObjectsOfType<EnemyHealthController> ().OrderBy (e => e.name)) {
			for (int i = 0; i < 3; i++) {
				Vector3 s = Camera.main.WorldToScreenPoint (e.transform.position + Vector3.up * 2);
				Host.Tap (s.x, s.y);
				RaycastHit h; if (Physics.Raycast (Camera.main.ScreenPointToRay (new Vector3 (s.x, s.y, 0)), out h)) P ("hit " + h.collider.name + " " + h.point);
				Host.Wait (1);
				P (e.name + " s=" + s + " mission " + Variables.currentMissionCount + St() + " " + string.Join ("|", Host.TakeLog ()));
			}
		}
		P (Host.ScreenText ());
	}
}
