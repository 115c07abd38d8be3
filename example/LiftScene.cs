// The scene setup: the objects, components and fields that the scene's scripts look up.
using UnityEngine;
using UnityEngine.UI;
using B = global::Build;

public static class LiftScene
{
	public static void Build()
	{
		B.Camera();
		var lift = B.Add<Lift>(B.Obj("Lift"));
		lift.liftRoom = B.Obj("LiftRoom");
		lift.StageIndicator = B.Obj("StageIndicator", lift.liftRoom.transform, -5.4f, 1.62f).transform;
		lift.DoorIndicator = B.Sprite(B.Obj("DoorIndicator", lift.liftRoom.transform, -4.079f, -1.5f)).transform;
		lift.corridor = B.Obj("Corridor");
		lift.corridor.SetActive(false);
		lift.LiftAnimator = B.Obj("LiftDoors", lift.corridor.transform).AddComponent<Animator>();
		lift.DoorAnimator = B.Obj("Door", lift.corridor.transform).AddComponent<Animator>();
		lift.FadeImage = B.UI("Fade", B.UI("Canvas").transform).AddComponent<Image>();
		lift.FadeImage.color = Color.clear;

		// The character walks out of the lift, past the door, and into the cabinet's door.
		var peppa = B.Obj("Peppa", null, 1.4f, 1.2f);
		var walker = B.Add<PeppasControllerCorridor>(peppa);
		walker.AnimController = peppa.AddComponent<Animator>();
		walker.SpritesToReorder = new[] { B.Sprite(peppa) };
		lift.Peppa = peppa.transform;
		lift.Shadow = B.Sprite(B.Obj("Shadow", peppa.transform));
		lift.PepasPath = new[] { new Vector3(1.4f, 0.6f), new Vector3(3, 0.6f), new Vector3(4.6f, 0.6f), new Vector3(5.2f, 1.2f) };
	}
}
