/*
 * Checks the level's scenery and component behaviours in a headless run by booting a level,
 * driving input or adding components through Host.Run, and reading back transforms, components or
 * the rendered screen. Timings are counted in the frames that "wait", "axis" and "hold" commands
 * step, and every test starts its own level through NewGameTests, so no state is shared between
 * tests.
 */
using System.Linq;
using SyderRetro;
using UnityEngine;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// Each row from Player.Objects is split on spaces with empty entries dropped, and the first
    /// field is parsed as the x position, giving one x per rendered object with that name.
    /// </summary>
    static float[] Xs(string name)
    {
        return UnityEngine.Hosting.Player.Objects(name).Select(r => float.Parse(r.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)[0])).ToArray();
    }

    [Fact]
    public void TheLevelsSceneryIsScatteredAndMovesAgainstTheCamera()
    {
        NewGameTests.BootToLevel(0);
        Transform scenery = GameObject.Find("Scenery").transform;
        // At least one star has to be rendered before the single star below is looked up and
        // followed.
        Assert.NotEmpty(Xs("Star(Clone)"));
        Transform star = GameObject.Find("Star(Clone)").transform;
        Vector3 starInScenery = star.position - scenery.position;
        float cameraX = Camera.main.transform.position.x, sceneryX = scenery.position.x;
        // Full right input for 120 frames followed by 120 idle frames, so the camera has finished
        // moving before it is measured.
        Host.Run("axis Horizontal 1 120", "wait 120");
        float moved = Camera.main.transform.position.x - cameraX;
        Assert.True(moved > 10);
        // Parallax factor of one half: a camera shift of 40 should move the scenery 20, give or
        // take 1.
        Assert.Equal(moved * 0.5f, scenery.position.x - sceneryX, 1f);
        // A star keeps its scattered place and depth, moving with the scenery.
        Assert.Equal(starInScenery, star.position - scenery.position);
        // Unlike the scenery, the sky keeps the camera's x and so shows no parallax at all.
        Assert.Equal(Camera.main.transform.position.x, GameObject.Find("Sky").transform.position.x, 1f);
        Assert.Equal(1.5f, Camera.main.GetComponent<GlowEffect>().glowIntensity);
        // Pressing V once removes the GlowEffect, and pressing it again adds it back with the same
        // 1.5 intensity read from the data.
        Host.Run("press V", "wait 20");
        Assert.Null(Camera.main.GetComponent<GlowEffect>());
        Host.Run("press V", "wait 20");
        Assert.Equal(1.5f, Camera.main.GetComponent<GlowEffect>().glowIntensity);
    }

    [Fact]
    public void UnderACommaDecimalCultureTheDataReadsAsWritten()
    {
        NewGameTests.BootToLevel(0, 1);
        // The reference zoom is taken under the machine's own culture, before the culture is
        // switched.
        float zoomed = Camera.main.transform.position.y;
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        try
        {
            // Italian formatting uses a comma as the decimal separator, so data that were parsed
            // by culture would read "0.1" wrongly and the camera y would differ.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
            // E2's script zooms the camera by 0.1.
            NewGameTests.BootToLevel(0, 1);
            Assert.Equal(zoomed, Camera.main.transform.position.y, 0.01f);
            NewGameTests.BootToLevel(0);
            Assert.Equal(1.5f, Camera.main.GetComponent<GlowEffect>().glowIntensity);
            // Bullet attributes have to come through the same culture-independent parsing as the
            // level script and the camera effect.
            Assert.Equal(0.3f, AttributesGroupLogic.CreateFromDef(SyderRetroDef.Self.GetBulletDef("PlayerSeeker").attributes).GetFloat("DriveTime", 1));
        }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void ThePlanetDropsItsAtmosphereAtLowQuality()
    {
        NewGameTests.BootToLevel(0);
        Transform planet = GameObject.Find("Planet").transform;
        QualitySettings.SetQualityLevel(1);
        // The 70 frames give the planet time to notice the quality change, since it does not react
        // in the same frame.
        Host.Run("wait 70");
        Assert.False(planet.Find("Atmosphere").gameObject.activeSelf);
        Assert.Equal("PlanetLO", planet.Find("Ball").GetComponent<MeshFilter>().mesh.name);
        QualitySettings.SetQualityLevel(3);
        Host.Run("wait 70");
        Assert.True(planet.Find("Atmosphere").gameObject.activeSelf);
        Assert.Equal("PlanetHI", planet.Find("Ball").GetComponent<MeshFilter>().mesh.name);

        // A level started at the lowest quality gets the low planet too.
        NewGameTests.BootToIntro(0);
        // Here the quality is set between the intro and the level start, so the planet has to
        // choose its low form as it is created, not by reacting to a change.
        QualitySettings.SetQualityLevel(0);
        NewGameTests.StartTheLevel();
        planet = GameObject.Find("Planet").transform;
        Assert.False(planet.Find("Atmosphere").gameObject.activeSelf);
        Assert.Equal("PlanetLO", planet.Find("Ball").GetComponent<MeshFilter>().mesh.name);
    }

    [Fact]
    public void TheShipsPartsTiltAsItMoves()
    {
        NewGameTests.BootToLevel(0);
        Transform parts = PlayerViewShip.current.shipGameObject.transform.Find("shipPartsContainer");
        Vector3 level = parts.localEulerAngles;
        // Ten frames of full vertical input are enough for the parts container to leave its
        // resting angles.
        Host.Run("axis Vertical 1 10");
        Assert.NotEqual(level, parts.localEulerAngles);
    }

    [Fact]
    public void TheGunshipFliesItsFlowInTheSecondLevel()
    {
        NewGameTests.BootToLevel(0, 1);
        Transform gunship = GameObject.Find("Gunship").transform;
        Vector3 before = gunship.position;
        Host.Run("wait 60");
        // After 60 frames the gunship has moved right along its flow but is still short of x 160.
        Assert.True(gunship.position.x > before.x && gunship.position.x < 160);
        Assert.Equal(-15f, gunship.position.y, 1f);

        // A second ship on the same waypoints flies its own offset and leaves the first on its path.
        Host.Run("add Escort ColonialGunshipFlow originWaypointTransform=GunshipFlow sceneDurationInSec=30 deltaPos=0,-30,0", "wait 60");
        Assert.Equal(-15f, gunship.position.y, 1f);
        Assert.Equal(-30f, GameObject.Find("Escort").transform.position.y, 1f);
        Assert.Equal(5f, GameObject.Find("GunshipFlow").transform.Find("F1").position.y, 0.01f);
    }

    [Fact]
    public void AnAimerAddedToTheLevelTurnsTowardItsTarget()
    {
        NewGameTests.BootToLevel(0);
        Transform aimer = GameObject.Find("Backdrop").transform, rock = GameObject.Find("Rock").transform;
        Host.Run("add Backdrop InclinatorPro target=Rock", "wait 600");
        // The aimer's forward is compared with the look direction toward the rock turned 90
        // degrees about y, and after 600 frames the two must agree within 0.02.
        Quaternion toward = Quaternion.LookRotation(rock.position - aimer.position) * Quaternion.Euler(0, 90, 0);
        Assert.True(Vector3.Distance(toward * Vector3.forward, aimer.forward) < 0.02f);
    }

    [Fact]
    public void AnFpsCounterAddedToTheLevelShowsTheFrameRate()
    {
        NewGameTests.BootToLevel(0);
        // The FPS component is handed the Overlay object through gt=Overlay and writes its reading
        // into that GUIText.
        Host.Run("add Overlay GUIText", "add Overlay FPS gt=Overlay", "wait 70");
        Assert.Contains("    0   768  61", Host.Screen());
    }
}
