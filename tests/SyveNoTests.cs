/*
 * Tests the SyveNo program end to end. The first test builds PNGs of known sizes in a temporary
 * folder and runs the assembly under mono with a folder, a single file and a missing path. It then
 * checks the JPEGs written to a resized folder beside the exe. The second test calls
 * Imager.ResizeImage directly.
 */
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Xunit;

public class SyveNoTests
{
    static string MakeImage(string path, int width, int height)
    {
        using (var bitmap = new Bitmap(width, height))
            bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
        return path;
    }

    static Size SizeOf(string path)
    {
        using (var image = Image.FromFile(path))
            return image.Size;
    }

    static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        return folder;
    }

    [Fact]
    public void ProgramResizesFilesAndFolderTreesIntoResizedNextToTheExe()
    {
        string exe = typeof(SyveNo).Assembly.Location;
        string resized = Path.Combine(Path.GetDirectoryName(exe), "resized");
        // Old output is removed so the size checks only see files from this run.
        if (Directory.Exists(resized)) Directory.Delete(resized, true);

        string work = NewFolder();
        string photos = Path.Combine(work, "photos");
        Directory.CreateDirectory(Path.Combine(photos, "small"));
        MakeImage(Path.Combine(photos, "wide.png"), 1000, 750);
        MakeImage(Path.Combine(photos, "tall.png"), 600, 1200);
        MakeImage(Path.Combine(photos, "small", "tiny.png"), 100, 50);
        File.WriteAllText(Path.Combine(photos, "notes.txt"), "not an image");
        string single = MakeImage(Path.Combine(work, "single.png"), 1000, 750);
        string missing = Path.Combine(work, "missing");

        var start = new ProcessStartInfo("mono", $"\"{exe}\" \"{photos}\" \"{single}\" \"{missing}\"")
        {
            UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
        };
        string output;
        using (var process = Process.Start(start))
        {
            // Stdin is closed so the run meets end of input after its prompt instead of waiting
            // for a key.
            process.StandardInput.Close();
            // Output is read to the end before waiting on exit, so a full output pipe cannot block
            // the child process.
            output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(60000));
        }

        Assert.Contains($"Error: {missing} is not a valid file or directory.", output);
        Assert.Contains("Press any key to finish...", output);
        // The expected sizes fit each image into 640 by 640 while keeping its proportions:
        // 1000x750 scales by 0.64 to 640x480, 600x1200 by 640/1200 to 320x640, and 100x50 is
        // enlarged to 640x320.
        Assert.Equal(new Size(640, 480), SizeOf(Path.Combine(resized, "photos", "640-size-wide.jpg")));
        Assert.Equal(new Size(320, 640), SizeOf(Path.Combine(resized, "photos", "640-size-tall.jpg")));
        Assert.Equal(new Size(640, 320), SizeOf(Path.Combine(resized, "photos", "small", "640-size-tiny.jpg")));
        Assert.Equal(new Size(640, 480), SizeOf(Path.Combine(resized, "640-size-single.jpg")));
        // The text file yields no output image.
        Assert.False(File.Exists(Path.Combine(resized, "photos", "640-size-notes.jpg")));
    }

    [Fact]
    public void ResizeImageKeepsANarrowImageWhenOnlyResizingIfWider()
    {
        string folder = NewFolder();
        string original = MakeImage(Path.Combine(folder, "narrow.png"), 100, 50);
        string resized = Path.Combine(folder, "narrow.jpg");

        // With the last argument true, this 100-pixel-wide image, narrower than the 640 limit,
        // keeps its size.
        new Imager().ResizeImage(original, resized, 640, 640, true);

        Assert.Equal(new Size(100, 50), SizeOf(resized));
    }
}
