using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene is the engine's one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the example's scene and drives it with the example's commands, reading what the
/// scene shows and what the game writes.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Every sound and print the game makes goes through Console, so the tests read them from this
	/// writer; xUnit makes a new instance per test, so each test starts with an empty log.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		Console.SetOut(output);
		// Rebuilt per test so no state carries over from an earlier test through the static scene.
		Program.BuildScene();
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Command(command);
		}
	}

	static GameObject Find(string name)
	{
		// Gives null when no object has the name, which the destructor tests depend on.
		return Engine.scene.Find(o => o.name == name);
	}

	static cubeRotatorProgram Cube { get { return Find("cube").GetComponent<cubeRotatorProgram>(); } }

	static string Caption { get { return Find("GUI Text").GetComponent<GUIText>().text; } }

	/// <summary>
	/// The caption that the picture on a cube material names: 1 front, 2 right, 3 back, 4 left.
	/// </summary>
	static string Word(int material)
	{
		// Returns the part after the underscore plus a trailing space, the same form as the
		// caption, e.g. "7_horse" gives "horse ".
		return Find("cube").renderer.materials[material].mainTexture.name.Split('_')[1] + " ";
	}

	int Count(string line)
	{
		// Splitting on '\n' leaves a '\r' on Windows line ends, so lines are trimmed; only whole
		// matching lines count, so "Android" will not count a longer line that contains it.
		return output.ToString().Split('\n').Count(l => l.TrimEnd() == line);
	}

	static bool Playing(int sparkle)
	{
		return Find("sparkle" + sparkle).GetComponent<ParticleSystem>().isPlaying;
	}

	static bool ButtonsShown { get { return Enumerable.Range(1, 10).All(i => Find("sparkle button " + i).activeSelf); } }

	/// <summary>
	/// Kept separate from !ButtonsShown, which would also pass with only some buttons hidden.
	/// </summary>
	static bool ButtonsHidden { get { return Enumerable.Range(1, 10).All(i => !Find("sparkle button " + i).activeSelf); } }

	// Jobs

	[Fact]
	public void IntroLoadsThePicturesCaptionsTheBackFaceSpinsAndPromptsTheSwipe()
	{
		Run("wait 0.1");
		Assert.Equal(4, Enumerable.Range(1, 4).Select(Word).Distinct().Count());
		Assert.Equal(Word(3), Caption);
		Run("wait 3.5");
		Assert.NotEqual(0, Find("cube").transform.eulerAngles.y);
		Assert.Equal(0, Count("sound: cube plays swiper"));
		Run("wait 6");
		Assert.Equal(1, Count("sound: cube plays swiper"));
		Assert.Equal(0, Find("cube").transform.eulerAngles.y);
	}

	[Fact]
	public void SwipeTurnsTheCubeToTheNextFaceCaptionsItAndPlaysItsWord()
	{
		Run("wait 0.1", "swipe 600 384 480 384", "wait 1.2");
		Assert.Equal(90, Find("cube").transform.eulerAngles.y, 3);
		Assert.Equal(Word(4), Caption);
		Assert.Equal(1, Find("GUI Text shadow").GetComponent<GUIText>().material.color.a, 3);
		Assert.Equal(1, Count("sound: cube plays " + Caption.Trim()));
	}

	[Fact]
	public void TapInTheMiddlePlaysTheShownFacesWord()
	{
		Run("wait 0.1", "tap 512 384", "wait 0.5");
		Assert.Equal(0, Find("cube parent").transform.position.z, 3);
		Assert.Equal(1, Count("sound: cube plays " + Caption.Trim()));
	}

	[Fact]
	public void IdleCubePlaysPeekabooAndStartsTheCountdownAgain()
	{
		Run("wait 23.1");
		Assert.Equal(0, Count("sound: cube plays wherediditgo"));
		Run("wait 0.2");
		Assert.Equal(1, Count("sound: cube plays wherediditgo"));
		Run("wait 1");
		Assert.True(Find("cube").transform.position.y < -0.4);
		Assert.Equal(0, Count("sound: cube plays peekaboo"));
		Run("wait 1.1");
		Assert.Equal(1, Count("sound: cube plays peekaboo"));
		Run("wait 2.1");
		Assert.Equal(0, Find("cube").transform.position.y, 3);
		Run("wait 6.7");
		Assert.Equal(2, Count("sound: cube plays wherediditgo"));
	}

	[Fact]
	public void ThirdAnnouncementOfTheSameFacePlaysASparkleInsteadOfTheWord()
	{
		Run("wait 0.1", "tap 512 384", "tap 512 384", "tap 512 384");
		Assert.Equal(2, Count("sound: cube plays " + Caption.Trim()));
		Assert.Equal(1, Count("sound: sparkle1 plays sparkle sound 1"));
		Assert.True(Playing(1));
	}

	[Fact]
	public void SparkleButtonStopsAllSparklesAndStartsItsOwn()
	{
		Run("orient LandscapeLeft", "wait 4.1", "send OnClick sparkle button 3", "wait 0.1");
		Assert.True(Playing(3));
		Run("send OnClick sparkle button 8");
		Assert.False(Playing(3));
		Assert.True(Playing(8));
		Assert.Equal(1, Count("sound: sparkle8 plays sparkle sound 8"));
	}

	[Fact]
	public void SparklesPlayParticlesAndSoundDipRiseSinkAndStop()
	{
		Run("wait 0.1", "send sparkle sparkle1", "send sparkle sparkle2", "wait 0.1");
		Assert.True(Playing(1) && Playing(2));
		Assert.True(Find("sparkle1").transform.position.y < 0);
		Assert.Equal(1, Count("sound: sparkle1 plays sparkle sound 1"));
		Run("wait 1");
		Assert.Equal(0, Find("sparkle1").transform.position.y, 3);
		Run("wait 3");
		Assert.False(Playing(1) || Playing(2));
		Assert.False(Find("sparkle2").GetComponent<ParticleSystem>().enableEmission);
		Run("wait 10");
		Assert.Equal(-3, Find("sparkle1").transform.position.y, 3);
		Run("send sparkle sparkle2", "send stopSparkle sparkle2");
		Assert.False(Playing(2));
	}

	[Fact]
	public void ButtonsShowInLandscapeOnlyAfterFourSeconds()
	{
		Find("buttons").GetComponent<ButtonsLanscapeOnly>().alwaysShowButtons = true;
		Run("orient LandscapeLeft", "wait 3.9");
		Assert.True(ButtonsHidden);
		Run("wait 0.2");
		Assert.True(ButtonsShown);
		Run("orient PortraitUpsideDown", "wait 0.1");
		Assert.True(ButtonsHidden);
		Run("orient FaceUp", "wait 0.1");
		Assert.True(ButtonsShown);
	}

	[Fact]
	public void AdsButtonFollowsTheOrientation()
	{
		Run("wait 0.1");
		Assert.Equal(-0.12f, Find("ads button").GetComponent<UIAnchor>().relativeOffset.y);
		Run("orient LandscapeRight", "wait 0.1");
		Assert.Equal(-0.19f, Find("ads button").GetComponent<UIAnchor>().relativeOffset.y);
		Run("orient Portrait", "wait 0.1");
		Assert.Equal(-0.12f, Find("ads button").GetComponent<UIAnchor>().relativeOffset.y);
	}

	[Fact]
	public void RemoveAdsButtonPrintsThePlatformOnPhones()
	{
		Run("platform IPhonePlayer", "wait 0.1", "send OnClick ads button", "send restoreIOSPurchases ads button");
		// A phone platform prints two lines; the desktop prints none.
		Assert.Equal(2, Count("Ifone"));
		Assert.Equal(1, Count("restore iOS purchases()"));
		Program.BuildScene();
		Run("platform Android", "wait 0.1", "send OnClick ads button");
		Assert.Equal(2, Count("Android"));
	}

	[Fact]
	public void TitleSlidesOutAfterItsPause()
	{
		Run("wait 2");
		Assert.Equal(0, Find("title").transform.position.x);
		Run("wait 1.5");
		Assert.InRange(Find("title").transform.position.x, 1, 29);
		Run("wait 1.6");
		Assert.Equal(30, Find("title").transform.position.x, 3);
	}

	[Fact]
	public void CameraTurnsToFaceItsTargetEveryFrame()
	{
		Run("wait 0.1");
		Assert.Equal(343.3, Find("camera").transform.eulerAngles.y, 1);
		Find("cube").transform.position = new Vector3(3, 2, 0);
		Run("wait 0.02");
		Assert.Equal(0, Find("camera").transform.eulerAngles.x, 3);
		Assert.Equal(0, Find("camera").transform.eulerAngles.y, 3);
	}

	[Fact]
	public void TimedDestructorRemovesTheSplashAndKeepsItsChild()
	{
		Run("wait 2.9");
		Assert.NotNull(Find("splash"));
		Run("wait 0.2");
		Assert.Null(Find("splash"));
		Assert.Null(Find("splash child").transform.parent);
	}

	[Fact]
	public void StartLogsTheDataPath()
	{
		Run("wait 0.1");
		Assert.Equal(1, Count(Application.persistentDataPath));
	}

	[Fact]
	public void IndexOfTheFirstEntryContainingAString()
	{
		Assert.Equal(1, arrayGetAtFunction.myIndexArrayIndexOf(new UnityScript.Lang.Array("cat", "dog", "dogs"), "do"));
		// Entries that are not strings, like 345, are matched by their text.
		Assert.Equal(2, arrayGetAtFunction.myIndexArrayIndexOf(new UnityScript.Lang.Array("x", 12, 345), "34"));
		Assert.Equal(-1, arrayGetAtFunction.myIndexArrayIndexOf(new UnityScript.Lang.Array("cat"), "dog"));
	}

	// The rules that the jobs rest on

	[Fact]
	public void CaptionIsTheNameAfterTheUnderscoreAndFindsOnlyTheSoundOfItsLength()
	{
		string caption = Cube.showSecondString(Cube.getImageName(new Texture2D { name = "7_horse" }.ToString()));
		Assert.Equal("horse ", caption);
		UnityScript.Lang.Array sounds = new UnityScript.Lang.Array(new AudioClip { name = "horses" }, new AudioClip { name = "horse" });
		// "horse " matches the clip "horse" at index 1 and not "horses"; a shorter fragment such
		// as "orse " finds nothing.
		Assert.Equal(1, Cube.myIndexArrayIndexOf(sounds, caption));
		Assert.Equal(-1, Cube.myIndexArrayIndexOf(sounds, "orse "));
	}

	[Fact]
	public void EachSnapBandTurnsToItsFaceAndCaptionsIt()
	{
		// Each band is {start angle, snapped angle, material shown}, e.g. 60 and 100 both snap to
		// 90 and show material 4.
		foreach (int[] band in new[] { new[] { 60, 90, 4 }, new[] { 100, 90, 4 }, new[] { 20, 0, 3 }, new[] { 330, 0, 3 }, new[] { 260, 270, 2 }, new[] { 200, 180, 1 } })
		{
			Program.BuildScene();
			Run("wait 0.1");
			Find("cube").transform.eulerAngles = new Vector3(0, band[0], 0);
			// A swipe of zero length turns nothing, so only the snap from the start angle is
			// tested.
			Run("swipe 512 384 512 384", "wait 1.1");
			Assert.Equal(band[1], Find("cube").transform.eulerAngles.y, 3);
			Assert.Equal(Word(band[2]), Caption);
			Assert.Equal(Caption, Find("GUI Text shadow").GetComponent<GUIText>().text);
		}
	}

	[Fact]
	public void ManyTurnsEachWayKeepFourPicturesAndTheCaptionOnTheShownFace()
	{
		// With the six pictures, then with only four of them.
		string home = Directory.GetCurrentDirectory(), four = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		foreach (string folder in new[] { "images_group_1", "sound_group_1" })
		{
			Directory.CreateDirectory(Path.Combine(four, "Resources", folder));
			// Takes the first four files by name, so the second pass has exactly four pictures and
			// four sounds.
			foreach (string file in Directory.GetFiles(Path.Combine("Resources", folder)).OrderBy(f => f).Take(4))
			{
				File.Copy(file, Path.Combine(four, "Resources", folder, Path.GetFileName(file)));
			}
		}
		try
		{
			foreach (string directory in new[] { home, four })
			{
				// The scene is rebuilt after the directory changes so that it loads from that
				// folder's Resources.
				Directory.SetCurrentDirectory(directory);
				Program.BuildScene();
				Run("wait 16.6");
				for (int swipe = 0; swipe < 36; swipe++)
				{
					// Twelve swipes one way, then twenty-four the other, so the cube passes its
					// start face in both directions.
					Run(swipe < 12 ? "swipe 600 384 450 384" : "swipe 400 384 550 384", "wait 1.1");
					// Maps the turned angle to the material shown: 0° shows 3, 90° shows 4, 180°
					// shows 1, 270° shows 2; 360 rounds to 4 and wraps to 0.
					int shown = new[] { 3, 4, 1, 2 }[(int)Math.Round(Find("cube").transform.eulerAngles.y / 90) % 4];
					Assert.Equal(Word(shown), Caption);
					Assert.Equal(4, Enumerable.Range(1, 4).Select(Word).Distinct().Count());
				}
			}
		}
		finally
		{
			// The directory is restored before the delete, so the temporary folder is not in use
			// and later tests find the real Resources.
			Directory.SetCurrentDirectory(home);
			Directory.Delete(four, true);
		}
	}

	[Fact]
	public void FractionsAndAngles()
	{
		Assert.Equal(0.25, Cube.getTenthsDecimal(2.25), 5);
		// The fraction keeps the sign of its input.
		Assert.Equal(-0.5, Cube.getTenthsDecimal(-1.5), 5);
		Assert.Equal(0, Cube.getTenthsDecimal(3));
		// A device whose numbers are written with a decimal comma.
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		CultureInfo.CurrentCulture = comma;
		try
		{
			Assert.Equal(0.25, Cube.getTenthsDecimal(2.25), 5);
		}
		finally
		{
			// The culture is process-wide for this thread, so it must be reset even if the assert
			// fails.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}
		Assert.Equal(330, Cube.convertStupidAnglesIntoSmartAngles(-30));
		Assert.Equal(40, Cube.convertStupidAnglesIntoSmartAngles(400));
		Assert.Equal(0, Cube.convertStupidAnglesIntoSmartAngles(0));
		// 360 and 0 are kept as they are and are not folded onto each other.
		Assert.Equal(360, Cube.convertStupidAnglesIntoSmartAngles(360));
	}

	[Fact]
	public void SparklePuncherCountsAgainOnAnotherFaceAndWrapsAfterTen()
	{
		Run("wait 0.1", "tap 512 384", "tap 512 384", "swipe 600 384 480 384", "wait 1.2", "tap 512 384");
		// The swipe starts a new count on the new face, so this tap plays the word and no sparkle.
		Assert.Equal(0, Enumerable.Range(1, 10).Count(Playing));
		Assert.Equal(2, Count("sound: cube plays " + Caption.Trim()));
		for (int tap = 0; tap < 21; tap++)
		{
			Run("tap 512 384");
		}
		// Sparkle numbers run from 1 to 10 and then start again at 1.
		Assert.Equal(2, Count("sound: sparkle1 plays sparkle sound 1"));
		Assert.Equal(1, Count("sound: sparkle10 plays sparkle sound 10"));
	}

	[Fact]
	public void TapAtTheEdgePushesTheCubeInButAnnouncesNothing()
	{
		Run("wait 0.1", "tap 100 384", "tap 900 384", "wait 0.5");
		Assert.Equal(-0.1f, Find("cube parent").transform.position.z, 3);
		Assert.DoesNotContain("sound: cube plays", output.ToString());
	}

	[Fact]
	public void PortraitHidesTheButtonsAndFlatKeepsThemWithoutAlwaysShow()
	{
		Find("buttons").GetComponent<ButtonsLanscapeOnly>().alwaysShowButtons = true;
		Run("orient Portrait", "wait 4.1");
		Assert.True(ButtonsHidden);
		Program.BuildScene();
		Run("orient LandscapeLeft", "wait 4.1", "orient FaceDown", "wait 0.1");
		Assert.True(ButtonsShown);
		Run("orient Portrait", "wait 0.1", "orient Unknown", "wait 0.1");
		Assert.True(ButtonsHidden);
	}

	[Fact]
	public void RemoveAdsButtonPrintsNothingOnTheDesktop()
	{
		Run("wait 0.1", "send OnClick ads button");
		Assert.Equal(0, Count("Android") + Count("Ifone"));
	}

	[Fact]
	public void TimedDestructorWithoutDetachTakesTheChildren()
	{
		// This is set before any wait, so the destructor reads it when its time runs out.
		Find("splash").GetComponent<TimedObjectDestructor>().detachChildren = false;
		Run("wait 3.1");
		Assert.Null(Find("splash child"));
	}
}
