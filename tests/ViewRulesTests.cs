/*
 * Checks three view behaviours inside the engine host: the per-character offsets TextSpacing
 * applies to a mesh, the reward range label of the normal chest unlock window, and an energy arrow
 * kept under the camera only while its energy object exists.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UIFrameWork;
using UIFrameWork.Model;
using UnityEngine;
using UnityEngine.UI;
using View;
using View.Data;
using View.Window;
using Xunit;

namespace Tests
{
    /// <summary>View rules in-process: letter spacing on a vertex list, the chest reward range and the energy arrow.</summary>
    [Collection("Engine")]
    public class ViewRulesTests
    {
        [Fact]
        public void TextSpacingMovesEachLaterCharacterOfALineAndStartsAgainAfterANewline()
        {
            var label = new GameObject("Label");
            label.AddComponent<Text>().text = "ab\nc";
            var spacing = label.AddComponent<TextSpacing>();
            spacing._textSpacing = 2;
            var mesh = new VertexHelper();
            // One quad stands for each character of "ab\nc", including the newline, at x = 0, 10,
            // 20 and 30, and all four corners of a quad share that x.
            for (int quad = 0; quad < 4; quad++)
            {
                mesh.AddUIVertexQuad(Enumerable.Range(0, 4)
                    .Select(corner => new UIVertex { position = new Vector3(10 * quad, corner, 0) }).ToArray());
            }

            spacing.ModifyMesh(mesh);

            var stream = new List<UIVertex>();
            mesh.GetUIVertexStream(stream);
            // Each quad becomes six stream vertices. With spacing 2, 'b' moves 2 (10 to 12) and
            // the newline quad moves 4 (20 to 24), while 'c' begins a new line and stays at 30.
            var expected = new float[] { 0, 12, 24, 30 }.SelectMany(x => Enumerable.Repeat(x, 6));
            Assert.Equal(expected, stream.Select(v => v.position.x));
            Object.DestroyImmediate(label);
        }

        [Fact]
        public void NormalChestShowsItsRewardRangeRoundedUpToTheNextHundred()
        {
            EngineHost.PlayerPrefsPath = Player.NewPrefs();
            Application.dataPath = Path.Combine(GiftServer.RepoRoot(), "src");
            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_NormalBoxUnlock,
                new ShowWindowData { contextData = new DataBonusChestUnlock { reward = 300 } });
            // Last picks the most recently created window component among all objects.
            var window = EngineHost.AllObjects().Select(go => go.GetComponent<UINormalBoxUnlockWindow>()).Last(w => w != null);
            Assert.Equal("300-1600", window.RewardLabel.text);
        }

        [Fact]
        public void EnergyArrowUnderTheCameraGoesWithItsEnergy()
        {
            var camera = new GameObject("Main Camera");
            camera.AddComponent<Camera>();
            var plane = new GameObject("Plane");
            var prefabs = new GameObject("Prefabs");
            // The inactive parent keeps the arrow template inactive in the hierarchy.
            prefabs.SetActive(false);
            var arrow = new GameObject("EnergyIndicator");
            arrow.transform.parent = prefabs.transform;
            arrow.AddComponent<SpriteRenderer>();
            new GameObject("Energy").transform.parent = arrow.transform;
            var energy = new GameObject("Energy");
            energy.transform.position = new Vector3(20, 20, 0);
            energy.AddComponent<IndicatorComponent>().spritePrefab = arrow;
            EngineHost.Step(0.1f);
            Assert.Equal(1, camera.transform.childCount);

            // Object.Destroy only takes effect at the end of a frame, so a step runs before the
            // child count is checked.
            Object.Destroy(energy);
            EngineHost.Step(0.1f);
            Assert.Equal(0, camera.transform.childCount);
            foreach (var root in new[] { camera, plane, prefabs }) Object.DestroyImmediate(root);
        }
    }
}
