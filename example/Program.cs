// The start: does the host's part. It builds one scene as a Unity scene would hold it (objects built
// inactive, components added and their fields set as an inspector would, then activated), plays what the
// rest of the program and the user would, steps frames and prints what the scripts made of it.
using System;
using System.Collections.Generic;
using UnityEngine;

var roots = new List<GameObject>();

GameObject Make(string name, GameObject parent, float x, float y, float z) {
	var go = new GameObject(name);
	if (parent == null) {
		go.SetActive(false);
		roots.Add(go);
	} else {
		go.transform.parent = parent.transform;
	}
	go.transform.localPosition = new Vector3(x, y, z);
	return go;
}

void Frames(int count) {
	for (int i = 0; i < count; ++i) {
		PlayerLoop.Step(0.1f);
	}
}

// The touch camera looks down +z; at field of view 90 on 200 x 200 pixels, pixel (100 + 100 x / d, 100 + 100 y / d)
// sees the point (x, y) at distance d.
var camera = Make("TouchCamera", null, 0, 0, -10).AddComponent<Camera>();
camera.fieldOfView = 90.0f;
camera.pixelWidth = 200;
camera.pixelHeight = 200;
var floor = Make("floor", Make("Stage", null, 0, 0, 0), 0, -1001, 0);
floor.AddComponent<SphereCollider>().radius = 1000.0f;

// Kumatyan, its appearance and its tails
var kumatyan = Make("Kumatyan", null, 0, 0, 0);
var animator = kumatyan.AddComponent<Animator>();
var body = Make("body", kumatyan, 0, 0, 0).AddComponent<MeshRenderer>();
body.enabled = false;
var appearance = kumatyan.AddComponent<Appearance>();
appearance.parts = new[] {
	new AppearanceParts { category = 0x20, part = 0x2, itemID = 1, items = new[] { Make("tailA", kumatyan, 0, 0, 0), Make("tailB", kumatyan, 0, 0, 0) } },
	new AppearanceParts { category = 0x11, part = 0x3, itemID = 0, items = new[] { Make("bodyA", kumatyan, 0, 0, 0), Make("bodyB", kumatyan, 0, 0, 0) } },
};
var show = kumatyan.AddComponent<ShowController>();
show.showEvents = new[] { new ShowEvent { delay = 1.0f }, new ShowEvent { delay = 0.2f }, new ShowEvent { delay = 5.0f } };
var colliders = new TailCollider[] {
	Make("collider", kumatyan, 0.1f, 0.6f, 0).AddComponent<TailCollider>(),
	Make("collider2", kumatyan, -0.5f, 0.8f, 0).AddComponent<TailCollider2>(),
	Make("collider3", kumatyan, 0, 0.8f, 0.5f).AddComponent<TailCollider3>(),
};
colliders[0].radius = 0.3f;
colliders[1].radius = colliders[2].radius = 0.2f;

// A bone's first child is its tip, and the Dancer00 under the tip names the rest pose.
dynamic Bone(string name, Type type) {
	var go = Make(name, kumatyan, 0, 0, 0);
	var tip = Make("tip", go, 0, 0.5f, 0);
	Make("rest", tip, 0, 0, 0).AddComponent<Dancer00>().original = tip.transform;
	dynamic bone = go.AddComponent(type);
	(bone.child, bone.colliders, bone.stiffness, bone.drag) = (tip.transform, colliders, 0.4f, 0.2f);
	return bone;
}

TailBone bone = Bone("tail", typeof(TailBone));
var tail = bone.gameObject;
tail.AddComponent<Animator>();
tail.AddComponent<Appearance>().parts = appearance.parts;
var swing = tail.AddComponent<TailSwing>();
(swing.amplitude, swing.speedMin, swing.speedMax) = (0.1f, 0.5f, 1.0f);
kumatyan.AddComponent<TailManager>().tailBones = new[] { bone };

TailBone2 bone2 = Bone("thorns", typeof(TailBone2));
var thorns = bone2.gameObject;
kumatyan.AddComponent<TailManager2>().tailBones = new[] { bone2 };

// The thorns turn a root with their first weight, and the tail's blend shape follows that root.
var thornsRoot = Make("thornsRoot", kumatyan, 0, 0, 0).transform;
var mesh = Make("tailMesh", kumatyan, 0, 0, 0).AddComponent<SkinnedMeshRenderer>();
var blendShape = mesh.gameObject.AddComponent<TailBlendShape>();
blendShape.target = thornsRoot;
blendShape.ratio = 4.0f;
blendShape.meshRenderer = mesh;
var thornsShape = mesh.gameObject.AddComponent<TailThornsBlendShape>();
thornsShape.meshRenderer = mesh;
thornsShape.indices = new[] { 1, 2, 3, 4 };
thornsShape.acceleration = thornsShape.deceleration = 2.0f;
thornsShape.max = 100.0f;
thornsShape.intervalMin = 0.5f;
thornsShape.intervalMax = 1.0f;
thornsShape.rotationTarget = thornsRoot;
thornsShape.rotationSpeed = 0.2f;

// The dancers
var dancers = new GameObject[3];
for (int i = 0; i < dancers.Length; ++i) {
	dancers[i] = Make("dancer" + i, null, -2 - i, 0, 0);
	dancers[i].AddComponent<Animator>();
}
var changeSize = dancers[0].AddComponent<ChangeSize>();
changeSize.targets = new[] { 3 };
changeSize.probability = 100;
changeSize.size = 1.5f;
var changeSizeAlways = dancers[1].AddComponent<ChangeSizeAlways>();
changeSizeAlways.targets = new[] { 3 };
changeSizeAlways.size = new[] { 1.0f, 2.0f, 3.0f };
var eyes = Make("eyes", dancers[1], 0, 1, 0);
eyes.SetActive(false);
dancers[1].AddComponent<ShowTyrannosaurusEyes>().eyes = eyes;
var changeSizeDebug = dancers[2].AddComponent<ChangeSizeDebug>();
changeSizeDebug.targets = new[] { 3 };
changeSizeDebug.size = 2.0f;

// The tappable dancer spins; the tappable log shows at (0, 0, -5).
var spinner = Make("spinner", null, 2, 0, 0);
var spinnerAnimator = spinner.AddComponent<Animator>();
spinner.AddComponent<OrbitalRotation>();
spinner.AddComponent<TapSpecialize>();
spinner.AddComponent<TouchGameObject>();
spinner.AddComponent<SphereCollider>();

var logShow = Make("LogShow", null, 0, 0, -5);
var logAnimator = logShow.AddComponent<Animator>();
var showLog = logShow.AddComponent<ShowLog>();
showLog.body = Make("logBody", logShow, 0, 0, 0);
showLog.log = Make("log", logShow, 0, 0, 0);
showLog.effect = Make("effect", logShow, 0, 0, 0);
foreach (var part in new[] { showLog.body, showLog.log, showLog.effect }) {
	part.SetActive(false);
}
showLog.targetTransform = Make("logTarget", logShow, 0, 1, 0).transform;
showLog.gravity = 9.8f;
(showLog.delay0, showLog.delay1, showLog.delay2, showLog.delay3) = (0.3f, 0.6f, 0.9f, 1.2f);
logShow.AddComponent<TouchGameObject>();
logShow.AddComponent<SphereCollider>();

// The touch marker sits on the floor until the pointer moves it.
var marker = Make("marker", floor, 0, 1000, 0);
var markerAnimator = marker.AddComponent<Animator>();
var markerRenderer = marker.AddComponent<MeshRenderer>();
markerRenderer.sharedMaterial = new Material();
var platform = Make("PlatformController", null, 0, 0, 0).AddComponent<PlatformController>();
platform.touchCamera = camera;
platform.touchSprite = marker.AddComponent<TouchSpriteController>();

// Bounds
var boundsA = Make("Bounds A 0", null, 1, 2, 3);
boundsA.AddComponent<MeshRenderer>();
boundsA.transform.localScale = new Vector3(2, 2, 2);
Make("Bounds B 0", null, -1, 0, 0).AddComponent<MeshRenderer>();
var testBounds = Make("TestBounds", null, 0, 0, 0).AddComponent<TestBounds>();

// The VJ modifiers, which act on their own object
var vj = Make("VJ", null, 0, 0, 0);
var vjAnimator = vj.AddComponent<Animator>();
var animation = vj.AddComponent<Animation>();
animation.clip = new AnimationClip { name = "swing" };
vj.AddComponent<VJAnimationModifier>().mHighlightedNormalized = 0.25f;
vj.AddComponent<VJAnimatorModifier>().mHighlightedNormalized = 0.75f;
var danceBase = vj.AddComponent<VJDanceBaseModifier>();
var condition = vj.AddComponent<VJDanceConditionModifier>();
condition.defaultDanceCondition = new DanceCondition { danceType = 2, bpmType = 1, loopCountWork = 1 };
var properties = new VJGameObjectModifier[3];
foreach (GameObjectPropertyType type in Enum.GetValues(typeof(GameObjectPropertyType))) {
	properties[(int)type] = vj.AddComponent<VJGameObjectModifier>();
	properties[(int)type].propertyToModify = type;
	(properties[(int)type].mNormalName, properties[(int)type].mHighlightedName) = ("Untagged", "Player");
	(properties[(int)type].mNormalID, properties[(int)type].mHighlightedID) = (3, 8);
}
properties[0].standardValue = 0.5f;
vj.AddComponent<VJGravityItemModifier>();

foreach (var root in roots) {
	root.SetActive(true);
}

// What the rest of the program does: the specializer chain, the dance conditions, the VJ level
for (int i = 0; i < dancers.Length; ++i) {
	var specializer = dancers[i].GetComponent<SpecializerController>();
	specializer.OnReset();
	specializer.OnSetNumber(dancers.Length);
	specializer.OnInitialize(i, dancers.Length);
	Console.WriteLine($"{dancers[i].name}: scale {dancers[i].transform.localScale}");
}
Console.WriteLine($"isApply: ChangeSize {changeSize.isApply}, ChangeSizeAlways {changeSizeAlways.isApply}, ChangeSizeDebug {changeSizeDebug.isApply}");
Console.WriteLine($"placeholder controller set: {SpecializerControllerEmpty.instance != null}");
SpecializerControllerEmpty.instance.Attach();

condition.Prepare(dancers);
condition.ResetCondition();
var dancer0 = dancers[0].GetComponent<Animator>();
Console.WriteLine($"dance condition: danceSelect {dancer0.GetInteger("danceSelect")}, bpmSelect {dancer0.GetInteger("bpmSelect")}");
dancer0.SetBool("isRandomStart", true);
condition.SetCondition();
Console.WriteLine($"after SetCondition: isRandomStart {dancer0.GetBool("isRandomStart")}");
condition.Release(dancers);

foreach (var modifier in vj.GetComponents<VJBaseModifier>()) {
	modifier.VJPerformAction(vj, 0.8f);
}
// At the full level the tag takes the highlighted one.
properties[1].VJPerformAction(vj, 1.0f);
Console.WriteLine($"VJ: clip time {animation["swing"].normalizedTime}, speed {vjAnimator.GetFloat("speed")}, active {vj.activeSelf}, tag {vj.tag}, layer {vj.layer}, gravity item {vj.GetComponent<VJGravityItem>() != null}");

// The editor's gizmo pass
foreach (var collider in colliders) {
	collider.gameObject.SendMessage("OnDrawGizmosSelected");
}

// The frames: Kumatyan starts playing, then the user clicks the log and the spinning dancer.
animator.SetBool("isPlay", true);
Input.mousePosition = new Vector3(100, 100, 0);
Frames(1);
Console.WriteLine($"shown: body {body.enabled}, tail item {appearance.parts[0].items[1].activeSelf}, eyes {eyes.activeSelf}");
Input.mouseHeld[0] = true;
Frames(1);
Input.mouseHeld[0] = false;
Console.WriteLine($"marker over the log: {markerRenderer.sharedMaterial.color} at {marker.transform.position}, isTap {markerAnimator.GetBool("isTap")}");
for (int i = 0; i < 12; ++i) {
	Frames(1);
	Console.WriteLine($"log: shown {showLog.log.activeSelf}, at {showLog.log.transform.position}, state {logAnimator.GetInteger("state")}, playing {showLog.enabled}");
}
Console.WriteLine($"events triggered: {string.Join(", ", Array.ConvertAll(show.showEvents, a => $"{a.delay}s {a.trigger}"))}");

Input.mousePosition = new Vector3(120, 100, 0);
Input.mouseHeld[0] = true;
Frames(1);
Input.mouseHeld[0] = false;
Console.WriteLine($"spinner: state {spinnerAnimator.GetInteger("state")}, turned {spinner.transform.rotation.eulerAngles}");
Input.mousePosition = new Vector3(100, 50, 0);
Frames(1);
Console.WriteLine($"marker over the floor: {markerRenderer.sharedMaterial.color} at {marker.transform.position}");

Frames(10);
Console.WriteLine($"tails: {tail.transform.rotation.eulerAngles} and {thorns.transform.rotation.eulerAngles}, TailThornsWeightX {animator.GetFloat("TailThornsWeightX"):F1}, NegtiveX {animator.GetFloat("TailThornsWeightNegtiveX"):F1}");
Console.WriteLine($"thorns root: {thornsRoot.localEulerAngles}, tail blend shape {mesh.GetBlendShapeWeight(0):F1}, thorn weights {mesh.GetBlendShapeWeight(1):F0} {mesh.GetBlendShapeWeight(2):F0} {mesh.GetBlendShapeWeight(3):F0} {mesh.GetBlendShapeWeight(4):F0}");
// While Kumatyan dances dance05_0 the tail manager keeps the stored rotation, which TailSwing swings.
animator.Play("dance05_0");
Frames(2);
Console.WriteLine($"tail swing: stored rotation x {bone.localRotation.x:F3}");
Console.WriteLine($"bounds: A {testBounds.boundsA}, B {testBounds.boundsB}");
animator.SetBool("isPlay", false);
Frames(1);
Console.WriteLine($"hidden: body {body.enabled}");
