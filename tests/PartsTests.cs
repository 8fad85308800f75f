/*
 * Checks the face atlas and face animation, text meshes, isolation layers, waking bodies, the
 * explosion sound, objects that outlast a scene load, and padlock moves. Most checks read public
 * fields after Host has run frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PartsTests : GameTest
{
    /// <summary>
    /// Returns the first FaceModel among the block's children.
    /// </summary>
    static FaceModel FaceOf(string block) { return (FaceModel)GameObject.Find(block).GetComponentsInChildren(typeof(FaceModel))[0]; }

    [Fact]
    public void TheFaceAtlasHoldsLeftEyesThenRightEyesThenMouthsDownTheRightEdge()
    {
        FaceManager faces = Scenes.Add<FaceManager>(Scenes.Add("_faceManager", Vector3.zero));
        faces.MakeUVRects();
        // Quads 0 to 15 are left eyes, 16 to 31 right eyes and 32 to 39 mouths, with UVs given as
        // pixels of a 1024 texture.
        Assert.Equal(40, faces.uvQuads.Length);
        // For example, quad 32 starts at x 824 and is 200 wide, while eyes are 100 wide.
        foreach (var (quad, x, y, width) in new[] { (0, 0, 0, 100), (3, 0, 384, 100), (8, 200, 0, 100), (16, 100, 0, 100), (24, 300, 0, 100), (32, 824, 0, 200), (39, 824, 896, 200) })
            Assert.Equal((x / 1024f, y / 1024f, (float)width), (faces.uvQuads[quad].uvs[0].x, faces.uvQuads[quad].uvs[0].y, faces.uvQuads[quad].size.x));
    }

    [Fact]
    public void AMonsterShowsAFaceFromTheAtlasRangesAndChangesItEveryOneToThreeSeconds()
    {
        PlayLevel(0, 0);
        FaceModel face = FaceOf("monster");
        // The monster and the bomb share one FaceManager.
        Assert.Same(face.quadManager, FaceOf("bomb").quadManager);
        List<float> changes = new List<float>();
        for (var last = (-1, -1, -1); Time.time < 12; Host.RunFrame())
        {
            var now = (face.sprites[0].quad, face.sprites[1].quad, face.sprites[2].quad);
            // Each sprite must stay within its own quad range on every frame.
            Assert.True(now.Item1 < 16 && now.Item2 >= 16 && now.Item2 < 32 && now.Item3 >= 32 && now.Item3 < 40);
            if (now != last) changes.Add(Time.time);
            last = now;
        }
        Assert.InRange(changes.Count, 5, 13);
        // Over 12 seconds the face changes 5 to 13 times, and the gaps between changes lie between
        // 1 and 3 seconds, with 0.02 allowed for frame steps.
        Assert.All(changes.Zip(changes.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 0.98f, 3.02f));
    }

    [Fact]
    public void TextBecomesAMeshOfAQuadALetterWithItsFontCellsUVs()
    {
        TextDisplay text = Scenes.Add<TextDisplay>(Scenes.Add("text", Vector3.zero));
        text.DrawText("A1");
        Mesh mesh = ((MeshFilter)text.GetComponent(typeof(MeshFilter))).mesh;
        // Two letters make 8 vertices, 4 for each letter, and 12 triangle indices, 6 for each.
        Assert.Equal(("A1", 8, 12), (text.text, mesh.vertices.Length, mesh.triangles.Length));
        // 'A' is 65 and '1' is 49: column 1 of rows 4 and 3 of the font's 16 by 16 cells of 32 pixels
        Assert.Equal(new[] { new Vector2(1 / 16f, 4 / 16f), new Vector2(2 / 16f, 5 / 16f), new Vector2(1 / 16f, 3 / 16f) }, new[] { mesh.uv[0], mesh.uv[2], mesh.uv[4] });
        // The first letter's vertex 1 is the second letter's vertex 0, so the letters sit edge to
        // edge.
        Assert.Equal(mesh.vertices[1], mesh.vertices[4]);
    }

    [Fact]
    public void AFaceChangeShowsInTheNextFramesMesh()
    {
        PlayLevel(0, 0);
        MonsterBlock monster = Find<MonsterBlock>("monster");
        monster.leftE = 5;
        // The new quad reaches the mesh only after the next frame has run.
        monster.updateFaceSprites();
        Host.RunFrame();
        FaceModel face = FaceOf("monster");
        Assert.Equal(face.quadManager.uvQuads[5].uvs[0], ((MeshFilter)face.GetComponent(typeof(MeshFilter))).mesh.uv[0]);
    }

    [Fact]
    public void IsolatingPutsJustThatGroupOnTheIsolationLayer()
    {
        PlayLevel(0, 0);
        BlockManager blocks = Find<BlockManager>("_GameEngine");
        string[] names = { "monster", "bomb", "homework1", "homework2", "homework3" };
        blocks.isolateMonsters();
        // The isolated group goes to layer 9 and every other block stays on layer 0.
        Assert.Equal(new[] { 9, 9, 0, 0, 0 }, names.Select(n => GameObject.Find(n).layer));
        blocks.isolateHomeWork();
        Assert.Equal(new[] { 0, 0, 9, 9, 9 }, names.Select(n => GameObject.Find(n).layer));
    }

    [Fact]
    public void UnSleepAllBlocksWakesEveryBody()
    {
        PlayLevel(0, 0);
        // After 0.1 seconds every body in the level is asleep, which the notification must undo
        // for all of them.
        Host.Run(0.1f);
        Rigidbody[] bodies = Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().ToArray();
        Assert.All(bodies, b => Assert.True(b.IsSleeping()));
        NotificationCenter.DefaultCenter().PostNotification("UnSleepAllBlocks");
        Assert.All(bodies, b => Assert.False(b.IsSleeping()));
    }

    [Fact]
    public void AnExplosionSoundPlaysAndIsGoneASecondAfterItsTime()
    {
        GameObject boom = Scenes.Add("boom", Vector3.zero);
        AudioSource sound = (AudioSource)boom.AddComponent(typeof(AudioSource));
        // With t set to 2, the object still exists at 2.9 seconds and has been destroyed by 3.1.
        Scenes.Add<ExplosionSound>(boom, e => e.t = 2);
        Assert.True(sound.isPlaying);
        Host.Run(2.9f);
        Assert.True(boom);
        Host.Run(0.2f);
        Assert.False(boom);
    }

    [Fact]
    public void TheSoundsAndTheBombManagerOutlastASceneLoad()
    {
        GameObject sounds = Scenes.Add("sounds", Vector3.zero);
        Scenes.Add<SoundImports>(sounds);
        BombManager bombs = BombManager.GetInstance();
        Host.RunFrame();
        // Loading Navigation clears the scene, but the SoundImports object and the same
        // BombManager remain.
        Application.LoadLevel("Navigation");
        Assert.True(sounds);
        Assert.Same(bombs, BombManager.GetInstance());
    }

    [Fact]
    public void APadlockHidesAHundredAboveWhereItStartedAndComesBack()
    {
        PadLockController padlock = Scenes.Add<PadLockController>(Scenes.Add("padlock", new Vector3(0, 3, 0)));
        Host.RunFrame();
        // Hiding moves the padlock from y 3 to y 103, and showing returns it to 3.
        padlock.hideMe();
        Assert.Equal(103, padlock.transform.position.y);
        padlock.showMe();
        Assert.Equal(3, padlock.transform.position.y);
    }
}
