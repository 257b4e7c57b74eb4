/*
 * Tests of the AR page scene, which the constructor reaches before each test by opening the
 * EngineeringDrawing book from the shelf. Each test drives the scene through player commands:
 * found and lost for the image target, click with an object path and method, and frames n. Touches
 * are fed to Host one frame at a time. The tests then check active flags, transforms, shader
 * names, playing clips and Log. Assert.Equal on Vector3 and Quaternion goes through their Equals,
 * so positions and rotations match within the tolerance of their == operators.
 */
using UnityEngine;
using Vuforia;
using Xunit;

namespace Tests
{
	public class ArSceneTests : App
	{
		readonly Transform models;
		readonly ShengjiGongneng first;
		readonly Transform[] parts;

		public ArSceneTests()
		{
			// Instance is static and would keep a value from an earlier test. Clearing it before
			// the book opens means the factory test passes only if this scene sets it.
			BehaviourComponentFactory.Instance = null;
			OpenBook("EngineeringDrawing");
			models = Find("ImageTarget/Models").transform;
			first = Get<ShengjiGongneng>("ImageTarget/Models/Model1");
			parts = first.tfs;
		}

		/// <summary>
		/// activeSelf is each object's own flag, so a panel reads as shown even while one of its
		/// parents is inactive.
		/// </summary>
		static bool[] Active(params string[] paths) { return paths.Select(p => Find(p).activeSelf).ToArray(); }
		static string Shader(Transform part) { return part.GetComponent<Renderer>().materials[0].shader.name; }
		/// <summary>
		/// y is always 0, so the distance between two fingers is just the difference of their x
		/// values.
		/// </summary>
		static Touch Finger(float x, TouchPhase phase, float dx = 0) { return new Touch { position = new Vector2(x, 0), deltaPosition = new Vector2(dx, 0), phase = phase }; }

		/// <summary>
		/// Each call sets the touches and runs exactly one frame, so every drag or pinch step is
		/// one frame of input.
		/// </summary>
		void Touches(params Touch[] touches)
		{
			Host.SetInput(touches);
			Host.RunFrame();
		}

		[Fact]
		public void TheSceneSetsTheFactoryAndFindsItsEyewear()
		{
			Assert.IsType<VuforiaBehaviourComponentFactory>(BehaviourComponentFactory.Instance);
			Assert.Same(Get<DigitalEyewearBehaviour>("ARCamera"), DigitalEyewearBehaviour.Instance);
		}

		[Fact]
		public void AFoundPageShowsTheFirstModelDetachedInFrontOfTheCamera()
		{
			Run("found ImageTarget");

			Assert.Equal(new[] { true, false, true, false, true }, Active("Models/Model1", "Models/Model2", "ModelUI/Model1Panel", "ModelUI/Model2Panel", "ModelUI/RotationPanel"));
			Assert.True(models.GetComponent<DragRotation>().AllowRotation);
			Assert.Null(models.parent);
			Assert.Equal(new Vector3(0, 10, 1400), models.position);
			Assert.Same(Get<DefaultTrackableEventHandler>("ImageTarget"), Get<Home>("Home").defaultTrackableEventHandler);

			// Moving the models and showing Model2 before a second found checks that only the
			// first found places the models at (0, 10, 1400) and hides Model2.
			models.position = new Vector3(1, 2, 3);
			Find("Models/Model2").SetActive(true);
			Run("found ImageTarget");
			Assert.Equal(new Vector3(1, 2, 3), models.position);
			Assert.True(Find("Models/Model2").activeSelf);
		}

		[Fact]
		public void TheFirstLossPutsTheModelsBackAndLaterLossesChangeNothing()
		{
			Run("found ImageTarget");
			Run("click Models/Model1 PlayAnimation");

			Run("lost ImageTarget");

			Assert.Same(Find("ImageTarget").transform, models.parent);
			Assert.All(Find("ImageTarget").GetComponentsInChildren<Renderer>(true), r => Assert.False(r.enabled));
			Assert.All(Find("ImageTarget").GetComponentsInChildren<Collider>(true), c => Assert.False(c.enabled));
			Assert.Equal(new[] { false, false, false }, Active("ModelUI/Model1Panel", "ModelUI/Model2Panel", "ModelUI/RotationPanel"));
			Assert.False(models.GetComponent<DragRotation>().AllowRotation);
			Assert.Equal("拆分", first.text.text);

			// After a second found, a later lost leaves the models detached and the renderers on,
			// so only the first loss puts the models back.
			Run("found ImageTarget");
			Run("lost ImageTarget");
			Assert.Null(models.parent);
			Assert.True(parts[0].GetComponent<Renderer>().enabled);
		}

		[Fact]
		public void TakingApartAndPuttingTogetherAlternate()
		{
			Run("found ImageTarget");
			Animation anim = first.GetComponent<Animation>();

			Run("click Models/Model1 PlayAnimation");
			Assert.Equal(("Split", "合并"), (anim.playing, first.text.text));
			Run("click Models/Model1 PlayAnimation");
			Assert.Equal(("Merge", "拆分"), (anim.playing, first.text.text));
		}

		[Fact]
		public void ResetRestoresTheModelAndRemovesTheLoneCopy()
		{
			Run("found ImageTarget");
			Quaternion start = first.transform.rotation;
			// Starting from part index 0, Next selects the second part, so ShowSelf creates
			// Model1Part2(Clone), which Fuwei must remove.
			Run("click Models/Model1 Next");
			Run("click Models/Model1 ShowSelf");
			Run("click Models/Model1 RotateSelf");
			Run("click Models/Model1 PlayAnimation");
			first.transform.localScale = new Vector3(2, 2, 2);

			Run("click Models/Model1 Fuwei");
			// Frames run before the checks so that work left for a later frame, such as objects
			// queued by Object.Destroy, has taken effect.
			Run("frames 2");

			Assert.Equal(start, first.transform.rotation);
			Assert.Equal(Vector3.one, first.transform.localScale);
			Assert.All(parts, p => Assert.Equal("Standard", Shader(p)));
			Assert.All(parts, p => Assert.True(p.gameObject.activeSelf));
			Assert.Equal("拆分", first.text.text);
			Assert.Equal("Reset", first.GetComponent<Animation>().playing);
			Assert.Equal(new[] { true, true, false }, Active("ModelUI/Model1Panel/Buttons", "ModelUI/Model1Panel/Whole", "ModelUI/Model1Panel/Single"));
			Assert.Null(Find("Model1Part2(Clone)"));
		}

		[Fact]
		public void PartsWrapBothWaysAndOneIsShownOnItsOwn()
		{
			Run("found ImageTarget");

			Run("click Models/Model1 Previous");
			// From the first part, Previous wraps to the last part, highlighting it and making the
			// rest transparent. Next then wraps back to the first part.
			Assert.Equal(new[] { "Transparent", "Transparent", "Highlight" }, parts.Select(Shader));
			Run("click Models/Model1 Next");
			Assert.Equal(new[] { "Highlight", "Transparent", "Transparent" }, parts.Select(Shader));

			Run("click Models/Model1 ShowSelf");
			Assert.Equal(new Vector3(0, 0, 1), Find("Model1Part1(Clone)").transform.position);
			Assert.Equal("Standard", Shader(parts[0]));
			Assert.All(parts, p => Assert.False(p.gameObject.activeSelf));
			Assert.Equal(new[] { true, false, true }, Active("ModelUI/Model1Panel/Buttons", "ModelUI/Model1Panel/Whole", "ModelUI/Model1Panel/Single"));

			Run("click Models/Model1 Next");
			Run("click Models/Model1 ShowSelf");
			Assert.Null(Find("Model1Part1(Clone)"));
			Assert.True(Find("Model1Part2(Clone)").activeSelf);
		}

		[Fact]
		public void SpinningAndDraggingTurnTheModelOrItsLoneCopy()
		{
			Run("found ImageTarget");
			Run("click Models/Model1 RotateSelf");
			Quaternion spun = first.transform.localRotation;
			Host.RunFrame();
			// One frame of spin multiplies in 1 degree about up on the right, so the model turns
			// about its own axis.
			Assert.Equal(spun * Quaternion.AngleAxis(1, Vector3.up), first.transform.localRotation);
			Run("click Models/Model1 RotateSelf");

			Quaternion start = first.transform.localRotation;
			Touches(Finger(0, TouchPhase.Moved, 10));
			// A horizontal drag with dx = 10 turns the model 10 degrees about down, also composed
			// on the right.
			Assert.Equal(start * Quaternion.AngleAxis(10, Vector3.down), first.transform.localRotation);

			Run("click Models/Model1 ShowSelf");
			Run("click Models/Model1 IndependentRotateSelf");
			Transform copy = Find("Model1Part1(Clone)").transform;
			Quaternion copyStart = copy.rotation;
			Touches(Finger(0, TouchPhase.Moved, 10));
			// In the single frame of the drag, the copy both spins 1 degree about up and turns 10
			// degrees about down, in that order.
			Assert.Equal(copyStart * Quaternion.AngleAxis(1, Vector3.up) * Quaternion.AngleAxis(10, Vector3.down), copy.rotation);
		}

		[Fact]
		public void APinchScalesTheModelButNotBelowAFifth()
		{
			Run("found ImageTarget");

			// The fingers start 100 apart, then move to 600 and 5600 apart, with the scale
			// expected at 1.1 and then 2.2. Closing to 1 apart must leave the scale at 2.2.
			Touches(Finger(0, TouchPhase.Began), Finger(100, TouchPhase.Began));
			Touches(Finger(0, TouchPhase.Moved), Finger(600, TouchPhase.Moved));
			Assert.Equal(new Vector3(1.1f, 1.1f, 1.1f), first.transform.localScale);
			Touches(Finger(0, TouchPhase.Moved), Finger(5600, TouchPhase.Moved));
			Assert.Equal(new Vector3(2.2f, 2.2f, 2.2f), first.transform.localScale);
			Touches(Finger(0, TouchPhase.Moved), Finger(1, TouchPhase.Moved));
			Assert.Equal(new Vector3(2.2f, 2.2f, 2.2f), first.transform.localScale);
		}

		[Fact]
		public void ChoosingAModelLeavesOnlyItAndItsPanelShown()
		{
			Run("found ImageTarget");

			Run("click ModelUI btnClick Models/Model2");

			Assert.Equal(new[] { false, true, false, true }, Active("Models/Model1", "Models/Model2", "ModelUI/Model1Panel", "ModelUI/Model2Panel"));
		}

		[Fact]
		public void TheTestPanelShowsOneObjectAndPlaysItsClip()
		{
			Run("click TestPanel Click_2");

			Assert.Equal(new[] { false, false, true, false }, Active("TestPanel/Game", "TestPanel/Game1", "TestPanel/Game2", "TestPanel/Game3"));
			Assert.Equal("start2", Get<Animation>("TestPanel/Game2").playing);
		}

		[Fact]
		public void ThePanelsTurnToTheCamera()
		{
			Transform ui = Find("ModelUI").transform;
			Find("ARCamera").transform.position = new Vector3(10, 0, 5);

			// One frame is enough for the panel to face the camera. The expected rotation is built
			// with the same LookRotation and up vector.
			Run("frames 1");

			Assert.Equal(Quaternion.LookRotation(new Vector3(10, 0, 5) - ui.position, Vector3.up), ui.rotation);
		}

		[Fact]
		public void TheTestLinkOpensItsAddress()
		{
			Run("click TestWWW openUrl");

			Assert.Contains("OpenURL https://www.baidu.com/", Log);
		}

		[Fact]
		public void HomeGoesBackToARefreshedShelf()
		{
			Run("found ImageTarget");

			Run("click Home Click_Home");

			// Going home reports the target as lost and shows the shelf again with six books from
			// the sample data. It also leaves the flag preference at 0.
			Assert.Contains("Trackable EngineeringDrawing lost", Log);
			Assert.True(Find("UIRoot/BookShelf").activeSelf);
			Assert.Equal(6, GridNames().Length);
			Assert.Equal(0, PlayerPrefs.GetInt("flag"));
		}

		[Fact]
		public void DraggingTurnsTheModelRootOnlyWhileAllowed()
		{
			// Before any found, a drag must leave the models' rotation at identity. After a found,
			// the same drag with dx = 10 turns them 10 degrees about down.
			Touches(Finger(0, TouchPhase.Moved, 10));
			Assert.Equal(Quaternion.identity, models.rotation);

			Run("found ImageTarget");
			Touches(Finger(0, TouchPhase.Moved, 10));
			Assert.Equal(Quaternion.AngleAxis(10, Vector3.down), models.rotation);
		}
	}
}
