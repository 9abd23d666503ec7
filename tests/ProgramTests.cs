using System.IO;
using Xunit;

namespace map2obj.Tests {
    public class ProgramTests {
        [Fact]
        public void MissingMapPrintsErrorAndWritesNothing() {
            var folder = Terminal.NewFolder();

            var (exitCode, screen) = Terminal.Run(folder);

            Assert.Equal(0, exitCode);
            Assert.Contains("FEHLER: 'map.txt' konnte nicht geöffnet werden.", screen);
            Assert.False(File.Exists(Path.Combine(folder, "map2obj.obj")));
        }
    }
}
