/*
 * Checks Resourcer loading from the running assembly. It covers one 64 by 64 frame of each mode,
 * the error for a name that no resource ends with, and extracting a resource's bytes to a file.
 */
using System;
using System.Drawing;
using System.IO;
using ResourceManager.OneKeyTheaterImage;
using Xunit;

namespace OneKeyTheater.Tests
{
    public class ResourcerTests
    {
        private Resourcer resourcer = new Resourcer(LoadMethod.FromCurrentCode);

        [Fact]
        public void LoadsAFrameOfEachMode()
        {
            var normal = (Bitmap)resourcer.LoadImage("64c0001.png");
            var cinema = (Bitmap)resourcer.LoadImage("cinema_640040.png");

            Assert.Equal(new Size(64, 64), normal.Size);
            Assert.Equal(new Size(64, 64), cinema.Size);
            // Differing corner pixels show that the two names reach different images.
            Assert.NotEqual(normal.GetPixel(0, 0), cinema.GetPixel(0, 0));
        }

        [Fact]
        public void NameThatNoResourceEndsWithThrows()
        {
            // Throws<Exception> requires exactly that type, not a subclass, with this message.
            var ex = Assert.Throws<Exception>(() => resourcer.LoadImage("64c0041.png"));
            Assert.Equal("Can not find 64c0041.png resource in container file", ex.Message);
        }

        [Fact]
        public void ExtractWritesTheResourceBytes()
        {
            string destination = Path.GetTempFileName();
            try
            {
                resourcer.ExtractAndSaveToFile("64c0002.png", destination);

                // The file must match, byte for byte, what GetResourceStream gives for the same
                // name.
                var expected = new MemoryStream();
                using (Stream stream = resourcer.GetResourceStream("64c0002.png"))
                {
                    stream.CopyTo(expected);
                }
                Assert.Equal(expected.ToArray(), File.ReadAllBytes(destination));
            }
            finally
            {
                File.Delete(destination);
            }
        }
    }
}
