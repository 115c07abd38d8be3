// The scene setup: the objects, components and fields that the scene's scripts look up.
using UnityEngine;
using UnityEngine.UI;
using B = global::Build;

public static class CabinetScene
{
	public static void Build()
	{
		var camera = B.Camera();
		var cabinet = B.Add<Cabinet>(B.Obj("Cabinet"));
		SpriteRenderer Prop(string name) => B.Sprite(B.Obj(name, cabinet.transform));
		cabinet.phoneDropped = Prop("PhoneDropped");
		cabinet.caseDropped = Prop("CaseDropped");
		cabinet.caseShadow = Prop("CaseShadow");
		cabinet.camerasAnimator = camera.gameObject.AddComponent<Animator>();
		cabinet.phonesAnimator = B.Obj("Phone", cabinet.transform).AddComponent<Animator>();

		// The doctor: her animation events are PeppasController's public methods.
		var doctor = B.Obj("Peppa");
		var animator = cabinet.peppasAnimator = doctor.AddComponent<Animator>();
		B.Add<PeppasController>(doctor).GameSceneManager = cabinet;
		B.Clip(animator, "PhoneAnswering", 1, "PhoneLifting@0.3", "SayAllo@0.8");
		B.Clip(animator, "GoAway", 3.5f, "PhoneDroping@0.2", "CaseLifting@0.8",
			"Step@1.2", "Step@1.7", "Step@2.2", "Step@2.7", "StartNextScene");

		var canvas = B.UI("Canvas");
		cabinet.dialog = B.Text("Dialog", canvas.transform);

		// The buy panel, hidden (scale 0) until PanelByShow.
		var buy = B.Add<UIBuyLevel>(B.UI("UIBuyLevel", canvas.transform));
		buy.panelBuy = (RectTransform)B.UI("PanelBuy", buy.transform).transform;
		buy.panelBuy.localScale = Vector3.zero;
		B.Button("Buy", buy.panelBuy, buy.BtnBuy);
		B.Button("Exit", buy.panelBuy, buy.BtnExit);

		// The doctor's rank: its window, bar and picture, and the eight rank sprites.
		var rang = B.Add<RangChange>(B.UI("Rang", canvas.transform));
		rang.rangWindow = (RectTransform)B.UI("RangWindow", rang.transform).transform;
		rang.rangBarFilling = B.UI("RangBar", rang.rangWindow).AddComponent<Image>();
		rang.rangMain = B.UI("RangMain", rang.rangWindow).AddComponent<Image>();
		var type = typeof(RangChange);
		for (int i = 1; i <= 8; i++)
			type.GetField("rang" + i).SetValue(rang, Sprite.Blank("rang" + i));
	}
}
