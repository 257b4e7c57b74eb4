// The host's part of the scenes: builds in code the objects that the Unity scenes and the BookItem prefab hold,
// with the fields set as the scenes set them, and registers them with the engine stand-in.
using UnityEngine;
using Vuforia;

namespace Player
{
	public static class Scenes
	{
		/// <summary>Registers scene 0, the BookItem prefab and the books' AR scene, all pointed at the book server.</summary>
		public static void Register(string server)
		{
			Host.RegisterScene("Bookshelf", () => BuildBookshelf(server));
			Host.RegisterPrefab("BookItem", BuildBookItem(server));
			Host.BundleSceneBuilder = BuildBook;
		}

		static GameObject Make(string name, GameObject parent = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.SetActive(active);
			return go;
		}

		static void BuildBookshelf(string server)
		{
			GameObject root = Make("UIRoot");
			UIStatePlayer state = root.AddComponent<UIStatePlayer>();
			Make("HomePage", root).AddComponent<HomePage>();

			GameObject shelfObject = Make("BookShelf", root, false);
			state.bs = shelfObject;
			BookShelf shelf = shelfObject.AddComponent<BookShelf>();
			shelf.search = Make("Search", shelfObject).AddComponent<UIInput>();
			shelf.scrollBar = Make("ScrollBar", shelfObject).AddComponent<UIScrollBar>();
			shelf.go1 = Make("GaozhiMenu", shelfObject, false);
			shelf.go3 = Make("BenkeMenu", shelfObject, false);
			shelf.go4 = Make("ZhongzhiMenu", shelfObject, false);
			shelf.sceneJsonUrl = server + "/ARInterface/InstitutionService";
			shelf.imageurl = server + "/ARManagementSystem/images/";
			shelf.fuzzyQuery = server + "/ARInterface/FuzzyQueryService";

			GameObject viewObject = Make("BookShelfScrollView", root);
			BookShelfScrollView view = viewObject.AddComponent<BookShelfScrollView>();
			GameObject scrollObject = Make("ScrollView", viewObject);
			view.scrollView = scrollObject.AddComponent<UIScrollView>();
			scrollObject.AddComponent<BoxCollider>();
			shelf.bss = scrollObject;
			GameObject grid = Make("Grid", scrollObject);
			view.grud = grid.AddComponent<UIGrid>();
			grid.AddComponent<VersionNum>().bs = shelfObject;

			GameObject prompt = Make("PromptBox", root, false);
			prompt.AddComponent<PromptBox>().label = prompt.AddComponent<UILabel>();
			Make("Help", root, false).AddComponent<Help>();
			Make("ExperienceDescription", root, false).AddComponent<ExperienceDescription>();
			Make("Camera").AddComponent<Camera>();
		}

		static GameObject BuildBookItem(string server)
		{
			GameObject go = Make("BookItem");
			BookItem item = go.AddComponent<BookItem>();
			item.button = go.AddComponent<UIButton>();
			item.texture = Make("Cover", go).AddComponent<UITexture>();
			item.font = Make("Fill", go).AddComponent<UISprite>();
			item.Rot = Make("Rot", go, false);
			item.fileurl = server + "/ARManagementSystem/file/";
			return go;
		}

		// The AR scene of a book: the page's image target holds the model root with two models and their panels.
		static void BuildBook(string sceneName)
		{
			GameObject arCamera = Make("ARCamera");
			arCamera.AddComponent<Camera>();
			arCamera.AddComponent<ComponentFactoryStarterBehaviour>();
			arCamera.AddComponent<DigitalEyewearBehaviour>();
			arCamera.AddComponent<DeviceTrackerBehaviour>();
			arCamera.AddComponent<HideExcessAreaBehaviour>();
			arCamera.AddComponent<BackgroundPlaneBehaviour>();
			arCamera.AddComponent<CloudRecoBehaviour>();

			GameObject target = Make("ImageTarget");
			target.AddComponent<ImageTargetBehaviour>().TrackableName = sceneName;
			DefaultTrackableEventHandler handler = target.AddComponent<DefaultTrackableEventHandler>();
			GameObject models = Make("Models", target);
			DragRotation rotation = models.AddComponent<DragRotation>();

			GameObject uiRoot = Make("ModelUI");
			uiRoot.transform.localPosition = new Vector3(0, 0, 5);
			uiRoot.AddComponent<LockAt>();
			SplitModelUI split = uiRoot.AddComponent<SplitModelUI>();
			split.games = new[] { BuildModel("Model1", models, uiRoot), BuildModel("Model2", models, uiRoot) };
			rotation.UI = Make("RotationPanel", uiRoot, false);

			Make("CylinderTarget").AddComponent<CylinderTargetBehaviour>().TrackableName = sceneName + "_Cylinder";
			handler.home = Make("Home").AddComponent<Home>();

			GameObject testObject = Make("TestPanel");
			TestPanel test = testObject.AddComponent<TestPanel>();
			test.game = Animated("Game", testObject);
			test.game1 = Animated("Game1", testObject, "start1");
			test.game2 = Animated("Game2", testObject, "start2");
			test.game3 = Animated("Game3", testObject, "start3");
			Make("TestWWW").AddComponent<TestWWW>();
			GameObject stete = Make("UIStete");
			stete.AddComponent<UIStete>();
			Make("RotationView", stete).AddComponent<EEMotionControl.RotationView>();
		}

		static GameObject Animated(string name, GameObject parent, params string[] clips)
		{
			GameObject go = Make(name, parent, false);
			go.AddComponent<Animation>().clips = clips;
			return go;
		}

		// A model of three parts, and its panel under the UI root: child 0 the buttons, 1 the whole-model and 2 the one-part controls.
		static GameObject BuildModel(string name, GameObject models, GameObject uiRoot)
		{
			GameObject model = Make(name, models);
			ShengjiGongneng sg = model.AddComponent<ShengjiGongneng>();
			sg.clockwise_Name = "Split";
			sg.anti_Clockwise_name = "Merge";
			sg.anti_reset_name = "Reset";
			model.AddComponent<Animation>().clips = new[] { "Split", "Merge", "Reset" };
			sg.standard = Shader.Find("Standard");
			sg.touming = Shader.Find("Transparent");
			sg.gaoliang = Shader.Find("Highlight");
			Material material = new Material(sg.standard) { name = name + "Material" };
			sg.tfs = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject part = Make(name + "Part" + (i + 1), model);
				part.transform.localPosition = new Vector3(i - 1, 0, 0);
				part.AddComponent<MeshRenderer>().sharedMaterials = new[] { material };
				part.AddComponent<BoxCollider>();
				sg.tfs[i] = part.transform;
			}
			GameObject panel = Make(name + "Panel", uiRoot, false);
			sg.UI = panel;
			sg.text = panel.AddComponent<UILabel>();
			Make("Buttons", panel);
			Make("Whole", panel);
			Make("Single", panel, false);
			return model;
		}
	}
}
