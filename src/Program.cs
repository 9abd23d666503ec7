/*
 * Converts a text map into a Wavefront OBJ file. All of map.txt is read, a fixed header is
 * written, then a vertex count and that many lines copied verbatim as "v" records, then a face
 * count and face lines turned into "f" records. Whenever a face's material number differs from the
 * previous face's, a new group and usemtl line are emitted. Output is appended to map2obj.obj
 * piece by piece.
 */
using System;
using System.IO;
using System.Threading;

namespace map2obj {
    class Program {

        private static string file_map = "map.txt";
        private static string file_obj = "map2obj.obj";

        /// <summary>
        /// Enum values line up with indices into materials, so FORD is 7 and DEEP_OCEAN is 15.
        /// </summary>
        private enum MATERIALS {OCEAN, MOUNTAIN, STEPPE, PLAIN, SNOW, DESERT, FORD=7, RIVER, STEPPE_MOUNTAIN, STEPPE_FOREST, FOREST, SNOW_FOREST, DESERT_FOREST, DEEP_OCEAN=15};

        /// <summary>
        /// Counts groups per material number, giving names a running suffix: faces with materials
        /// 0, 3, 0 yield o_map_ocean_1, o_map_plain_1, o_map_ocean_2.
        /// </summary>
        private static int[] mCount = new int[20];
        private static string[] materials = { "ocean", "mountain", "steppe", "plain", "snow", "desert", "default", "ford", "river", "steppe_mountain",
                                                "steppe_forest", "forest", "snow_forest", "desert_forest", "default2", "deep_ocean" };

        static void Main(string[] args) {
            String[] map;

            // Open file
            try {
                map = File.ReadAllLines(file_map);
            } catch {
                Console.Error.WriteLine("FEHLER: 'map.txt' konnte nicht geöffnet werden.");
                // Polls every half second until a key is pressed, then exits.
                while (!Console.KeyAvailable) {
                    Thread.Sleep(500);
                }
                return;
            }

            // Write header
            File.WriteAllText(file_obj, "# map2obj converted by DalnoLix\n" +
                                            "mtllib map2.mtl\n" +
                                            "o o_map\n"
            );

            // Read vertices
            var enu = map.GetEnumerator();
            // The first line holds the vertex count; the second MoveNext moves to the first vertex
            // line.
            enu.MoveNext();
            int count = int.Parse((String)enu.Current);
            File.AppendAllText(file_obj, "# " + count + " vertices\n");
            enu.MoveNext();

            int progress = 4;
            Console.Out.WriteLine(count + " vertices:");
            for (int i = 0; i < count; i++) {
                File.AppendAllText(file_obj, "v " + enu.Current + "\n");
                enu.MoveNext();
                // One dot per 4 percent: with count 50, i = 1 gives 200/50 = 4, printing the first
                // dot.
                if ((i + 1) * 100 / count >= progress) {
                    Console.Out.Write(".");
                    progress += 4;
                }
            }


            // Read faces (Source format: mTex#, ind_normale, ind_pos[3], flags)
            count = int.Parse((String)enu.Current);
            File.AppendAllText(file_obj, "# " + count + " faces\n");
            enu.MoveNext();

            Console.Out.WriteLine("\n\n" + count + " faces:");
            String[] faceDef;
            int mLast = -1, mCur;
            progress = 4;
            for (int i = 0; i < count; i++) {
                // Double spaces are collapsed once before splitting; fields are material, normal
                // index, three position indices and flags.
                faceDef = ((String)enu.Current).Trim().Replace("  ", " ").Split(' ');
                mCur = int.Parse(faceDef[0]);
                if (mCur != mLast) {
                    mLast = mCur;
                    mCount[mLast]++;
                    File.AppendAllText(file_obj, "g o_map_" + materials[mLast] + "_" + mCount[mLast] + "\n"
                                                    + "usemtl " + materials[mLast] + "\n"
                                                    + "s 1\n"
                    );
                }

                // Source indices are zero-based and OBJ's are one-based, so "0 5 2 3 4 0" becomes
                // "f 3// 4// 5//"; the normal index is not written.
                File.AppendAllText(file_obj,
                                        "f " + (int.Parse(faceDef[2]) + 1)
                                        + "// " + (int.Parse(faceDef[3]) + 1)
                                        + "// " + (int.Parse(faceDef[4]) + 1)
                                        + "//" + "\n"
                );

                enu.MoveNext();
                if ((i + 1) * 100 / count >= progress) {
                    Console.Out.Write(".");
                    progress += 4;
                }
            }
            Console.Error.WriteLine("\n\nFertig.");
            while (!Console.KeyAvailable) {
                Thread.Sleep(500);
            }
        }
    }
}
