/*
 * Each test runs the built converter through Terminal.Run in a fresh temporary folder, then checks
 * its exit code, screen text and the OBJ file it leaves. One test gives no map and expects an
 * error with no output file; the other writes a small map and compares the whole OBJ text.
 */
using System.IO;
using Xunit;

namespace map2obj.Tests {
    public class ProgramTests {
        [Fact]
        public void MissingMapPrintsErrorAndWritesNothing() {
            var folder = Directory.CreateTempSubdirectory("map2obj-").FullName;

            var (exitCode, screen) = Terminal.Run(folder);

            // The program reports a missing map on screen yet still exits with code 0.
            Assert.Equal(0, exitCode);
            Assert.Contains("FEHLER: 'map.txt' konnte nicht geöffnet werden.", screen);
            Assert.False(File.Exists(Path.Combine(folder, "map2obj.obj")));
        }

        [Fact]
        public void ConvertsMapToObjWithOneGroupPerMaterialRun() {
            var folder = Directory.CreateTempSubdirectory("map2obj-").FullName;
            // Five vertex lines follow the count 5. In the face lines after the 4, the leading 15
            // and 1 come out as deep_ocean and mountain, and the zero-based vertex indices come
            // out one-based.
            File.WriteAllText(Path.Combine(folder, "map.txt"),
                "5\n0 0 0\n1 0 0\n1 1 0\n0 1 0\n0.5 0.5 1\n" +
                "4\n15  0 0 1 2 1\n1 1 0 1 4 0\n15 0 0 2 3 1\n15 2 1 2 4 9\n");

            var (exitCode, screen) = Terminal.Run(folder);

            Assert.Equal(0, exitCode);
            // A new group starts each time the material changes, numbered per material, so the
            // last two faces share o_map_deep_ocean_2.
            Assert.Equal("# map2obj converted by DalnoLix\nmtllib map2.mtl\no o_map\n" +
                         "# 5 vertices\nv 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\nv 0.5 0.5 1\n" +
                         "# 4 faces\n" +
                         "g o_map_deep_ocean_1\nusemtl deep_ocean\ns 1\nf 1// 2// 3//\n" +
                         "g o_map_mountain_1\nusemtl mountain\ns 1\nf 1// 2// 5//\n" +
                         "g o_map_deep_ocean_2\nusemtl deep_ocean\ns 1\nf 1// 3// 4//\nf 2// 3// 5//\n",
                         File.ReadAllText(Path.Combine(folder, "map2obj.obj")));
            Assert.Contains("5 vertices:", screen);
            Assert.Contains("4 faces:", screen);
            Assert.Contains("Fertig.", screen);
        }
    }
}
