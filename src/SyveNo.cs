using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

public class SyveNo
{

    public static void Main(String[] args)
    {
        Console.WriteLine("Converting images to size 640");

        String[] arguments = Environment.GetCommandLineArgs();
        // arguments[0] is the program path, so the "resized" folder is created next to the
        // executable, not in the current directory.
        String exeDirectory = Path.GetDirectoryName(arguments[0]);
        String resizedDirectory = Path.Combine(exeDirectory, "resized");
        if (!Directory.Exists(resizedDirectory))
        {
            Directory.CreateDirectory(resizedDirectory);
        }


        foreach (String path in args)
        {
            if (File.Exists(path))
            {
                // This path is a file
                ProcessFile(path, resizedDirectory);
            }
            else if (Directory.Exists(path))
            {
                // This path is a directory
                ProcessDirectory(path, resizedDirectory);
            }
            else
            {
                Console.WriteLine("Error: {0} is not a valid file or directory.", path);
            }
        }

        Console.WriteLine();
        Console.WriteLine("Converted images are stored in the folder called 'resized'");
        Console.WriteLine();
        Console.WriteLine("(c) " + DateTime.Now.Year + " syveno.com - all rights reserved");
        Console.WriteLine("This free software converts images to 640x480 size only");
        Console.WriteLine("Licensed version converts images to any size");
        Console.WriteLine("Please visit http://syveno.com for more info");
        Console.WriteLine("Press any key to finish...");
        Console.ReadKey();
    }
    /// <summary>  
    /// Process all files in the directory passed in, recurse on any directories  
    /// that are found, and process the files they contain.  
    /// </summary>  
    /// <param name="sourceDirectory"> The source directory to look for file to process </param>  
    public static void ProcessDirectory(string sourceDirectory, string targetDirectory)
    {
        // Each source folder gets a folder of the same name under the target, so the output
        // mirrors the source tree.
        string currentTargetDirectory = Path.Combine(targetDirectory, Path.GetFileName(sourceDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)));
        if (!Directory.Exists(currentTargetDirectory))
        {
            Directory.CreateDirectory(currentTargetDirectory);
        }
        // Process the list of files found in the directory.  
        string [] fileEntries = Directory.GetFiles(sourceDirectory);
        foreach (string fileName in fileEntries)
            ProcessFile(fileName, currentTargetDirectory);


        // Recurse into subdirectories of this directory.  
        string[] subdirectoryEntries = Directory.GetDirectories(sourceDirectory);
        foreach(string subdirectory in subdirectoryEntries)
            ProcessDirectory(subdirectory, currentTargetDirectory);
    }

    /// <summary>  
    /// Resize a single image file into the target directory.  
    /// </summary>  
    /// <param name="path"> The path to the found file. </param>  
    public static void ProcessFile(string path, string targetDirectory)
    {
        Console.WriteLine("Processing {0}", path);
        // The output name keeps only the base name, so a.png and a.gif in the same folder both
        // write to the same .jpg, and the later file overwrites the earlier one.
        String newFileName = "640-size-" + Path.GetFileNameWithoutExtension(path) + ".jpg";
        String newFilePath = Path.Combine(targetDirectory, newFileName);
        Imager resizer = new Imager();
        resizer.ResizeImage(path, newFilePath, 640, 640, false);
    }
}

public class Imager
{
 
public void ResizeImage(string OriginalFile, string NewFile, int NewWidth, int MaxHeight, bool OnlyResizeIfWider)

{
 
    System.Drawing.Image FullsizeImage;
    // Any file that cannot be read as an image, such as a text file in a folder, is skipped
    // without a message.
    try {
FullsizeImage = System.Drawing.Image.FromFile(OriginalFile);
} catch { return;}
// The two 180-degree rotations leave the pixels unchanged, but rotating the image drops its
// embedded thumbnail, so GetThumbnailImage below scales the full image instead of upscaling a
// small stored preview.
FullsizeImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
FullsizeImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
 


    if (OnlyResizeIfWider)
    {
        if (FullsizeImage.Width <= NewWidth)
        {
            NewWidth = FullsizeImage.Width;
        }
    }


    // Integer math truncates: a 1000x750 source at width 640 gives height 480. This divides by
    // zero if the width is 0.
    int NewHeight = FullsizeImage.Height * NewWidth / FullsizeImage.Width;
    // A source taller than wide is refitted by height, so a 600x1200 source becomes 320x640 and
    // both sides stay within the bounds.
    if (NewHeight > MaxHeight)
    {
        NewWidth = FullsizeImage.Width * MaxHeight / FullsizeImage.Height;
        NewHeight = MaxHeight;
    }
    System.Drawing.Image NewImage =  FullsizeImage.GetThumbnailImage(NewWidth, NewHeight, null, IntPtr.Zero);

    // Clear handle to original file so that we can overwrite it if necessary
    FullsizeImage.Dispose();

    // Save resized picture
    NewImage.Save(NewFile, System.Drawing.Imaging.ImageFormat.Jpeg);
    NewImage.Dispose();
}
} 
