/*
 * Assembles an isometric actor object in code. BuildInitial creates a bare root object in the
 * inherited gameobject field, and BuildHierarchy then builds on that field, so BuildInitial must
 * run first. BuildHierarchy fetches or adds the view-model, loader, renderer, mesh, collider,
 * audio, canvas group and transform components on the root. It then hangs a tilted sprite-based
 * shadow child under the root and fills in starting values. Only after that does it run the
 * post-awake hooks of the three view-model components.
 */
using UnityEngine;
using UnityEngine.UI;
using TalriTec.Utils;
using Zallanex.ViewModels;
using Zallanex.Infrastructure;

namespace Services.GUIGenClass.Prefabs {
	public class GenClassIsometricActor : GenClassTextPrefab {
	
		public GenClassIsometricActor() {
		
		}
		
		public override void BuildInitial() {
			// The root is created without a parent and with only its built-in Transform; every
			// other component and child is attached in BuildHierarchy.
			this.gameobject = new UnityEngine.GameObject("isometricActor");
			
		}
		public override void BuildHierarchy() {
			var isometricActor = GameObjectUtils.GetOrSet<Zallanex.ViewModels.IsometricActor>(gameobject);
			var actorLoader = GameObjectUtils.GetOrSet<Zallanex.ViewModels.IsometricActorLoader>(gameobject);
			var actorRenderer = GameObjectUtils.GetOrSet<Zallanex.ViewModels.ActorRenderer>(gameobject);
			var meshFilter = GameObjectUtils.GetOrSet<UnityEngine.MeshFilter>(gameobject);
			var meshRenderer = GameObjectUtils.GetOrSet<UnityEngine.MeshRenderer>(gameobject);
			var boxCollider = GameObjectUtils.GetOrSet<UnityEngine.BoxCollider>(gameobject);
			var audioSource = GameObjectUtils.GetOrSet<UnityEngine.AudioSource>(gameobject);
			var canvasGroup = GameObjectUtils.GetOrSet<UnityEngine.CanvasGroup>(gameobject);
			// Every GameObject already carries a Transform, so this refers to the root's own
			// transform.
			var rootTransform = GameObjectUtils.GetOrSet<UnityEngine.Transform>(gameobject);

			// Create gameobject aShadowThatShouldNotBeAsRealisticAsItIs
			var aShadowThatShouldNotBeAsRealisticAsIt = new UnityEngine.GameObject("aShadowThatShouldNotBeAsRealisticAsItIs");
			aShadowThatShouldNotBeAsRealisticAsIt.layer = 0;
			// Parenting under the root makes the shadow move, rotate and scale with the actor;
			// layer 0 is Unity's Default layer.
			aShadowThatShouldNotBeAsRealisticAsIt.transform.parent = gameobject.transform;
			var shadowRenderer = GameObjectUtils.GetOrSet<UnityEngine.MeshRenderer>(aShadowThatShouldNotBeAsRealisticAsIt);
			var shadowMeshFilter = GameObjectUtils.GetOrSet<UnityEngine.MeshFilter>(aShadowThatShouldNotBeAsRealisticAsIt);
			// The shadow is drawn as a tk2d sprite, which renders through the MeshFilter and
			// MeshRenderer obtained just above; its material is assigned further down.
			var shadowSprite = GameObjectUtils.GetOrSet<tk2dSprite>(aShadowThatShouldNotBeAsRealisticAsIt);
			var shadowTransform = GameObjectUtils.GetOrSet<UnityEngine.Transform>(aShadowThatShouldNotBeAsRealisticAsIt);

		
			// Init properties of Mhl.ViewModels.ActorRenderer
			actorRenderer.timeScale = 1f;
			actorRenderer.loop = false;
			// Empty animation and skin names, with valid set to false, leave the renderer with
			// nothing loaded at build time.
			actorRenderer._animationName = @"";
			actorRenderer.valid = false;
			actorRenderer.initialSkinName = @"";
			actorRenderer.calculateNormals = false;
			actorRenderer.calculateTangents = false;
			actorRenderer.zSpacing = 0f;
			actorRenderer.renderMeshes = true;
			actorRenderer.immutableTriangles = false;
			
			// Init properties of UnityEngine.Renderer
			meshRenderer.castShadows = true;
			meshRenderer.receiveShadows = true;
			meshRenderer.useLightProbes = false;
			
			// Init properties of UnityEngine.BoxCollider
			boxCollider.center = new UnityEngine.Vector3(-27f, 191f, 0f);
			boxCollider.size = new UnityEngine.Vector3(151f, 369f, 0f);
			boxCollider.isTrigger = false;
			
			// Init properties of UnityEngine.AudioSource
			audioSource.volume = 1f;
			audioSource.pitch = 1f;
			audioSource.time = 0f;
			audioSource.timeSamples = 0;
			audioSource.loop = false;
			audioSource.ignoreListenerVolume = false;
			// With playOnAwake off, the source stays silent until something plays it explicitly.
			audioSource.playOnAwake = false;
			audioSource.ignoreListenerPause = false;
			audioSource.velocityUpdateMode = UnityEngine.AudioVelocityUpdateMode.Auto;
			audioSource.panLevel = 1f;
			audioSource.bypassEffects = false;
			audioSource.bypassListenerEffects = false;
			audioSource.bypassReverbZones = false;
			audioSource.dopplerLevel = 1f;
			audioSource.spread = 0f;
			audioSource.priority = 128;
			audioSource.mute = false;
			audioSource.minDistance = 1f;
			audioSource.maxDistance = 500f;
			audioSource.pan = 0f;
			audioSource.rolloffMode = UnityEngine.AudioRolloffMode.Logarithmic;
			
			// Init properties of UnityEngine.CanvasGroup
			canvasGroup.alpha = 1f;
			canvasGroup.interactable = true;
			canvasGroup.blocksRaycasts = true;
			canvasGroup.ignoreParentGroups = false;
			
			// Init properties of UnityEngine.Transform
			rootTransform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
			rootTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			
			// Init properties of UnityEngine.Renderer
			shadowRenderer.castShadows = true;
			shadowRenderer.receiveShadows = true;
			shadowRenderer.useLightProbes = false;
			// The shadow's material is fetched by asset path through the inherited LoadAsset
			// helper.
			shadowRenderer.sharedMaterial = LoadAsset<UnityEngine.Material>(@"Assets/tk2dResources/Collections/mainTk2dAtlas Data/atlas0 material");
			
			// Init properties of tk2dSprite
			shadowSprite.scale = new UnityEngine.Vector3(1f, 1f, 1f);
			shadowSprite.SortingOrder = 0;
			shadowSprite.FlipX = false;
			shadowSprite.FlipY = false;
			shadowSprite.spriteId = 0;
			shadowSprite.useGUILayout = true;
			
			// Init properties of UnityEngine.Transform
			shadowTransform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
			// This quaternion is a pure rotation about the local z axis. With w = 0.9763903 the
			// angle is 2 × acos(w), roughly 25 degrees.
			shadowTransform.localRotation = new UnityEngine.Quaternion(0f, 0f, 0.2160141f, 0.9763903f);
			shadowTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);			// Post Awake actions for Mhl.ViewModels.ActorRenderer
			// The post-awake hooks run only after every property above is set, so they see the
			// configured values. They run in a fixed sequence: renderer, then loader, then actor.
			actorRenderer.CallPostAwake();
			// Post Awake actions for Mhl.ViewModels.IsometricActorLoader
			actorLoader.CallPostAwake();
			// Post Awake actions for Mhl.ViewModels.IsometricActor
			isometricActor.CallPostAwake();

		}
	}
}
