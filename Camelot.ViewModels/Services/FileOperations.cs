/*
 * Packs selected paths into zip, tar or gzipped tar archives, moves paths to the per-user trash
 * with a .trashinfo record, and deletes paths for good.
 */
using System.Formats.Tar;
using System.IO.Compression;

namespace Camelot.ViewModels.Services;

public enum ArchiveType
{
    Zip,
    Tar,
    TarGz,
}

public static class FileOperations
{
    public static void Pack(IReadOnlyList<string> paths, string archivePath, ArchiveType type)
    {
        // Entry names are relative to the first path's parent, so paths from other folders would
        // get "../" names.
        var baseDirectory = Path.GetDirectoryName(paths[0])!;
        // Each directory is expanded recursively with itself first, so its entry precedes its
        // contents. For example, selecting a.txt and sub gives sub, sub/b.txt, a.txt.
        var entries = paths.SelectMany(path => Directory.Exists(path)
            ? Directory.EnumerateFileSystemEntries(path, "*", SearchOption.AllDirectories).Prepend(path)
            : [path]).ToList();
        // Creating the file overwrites any existing archive at that path.
        using var stream = File.Create(archivePath);
        if (type == ArchiveType.Zip)
        {
            using var zip = new ZipArchive(stream, ZipArchiveMode.Create);
            foreach (var entry in entries)
            {
                var name = Path.GetRelativePath(baseDirectory, entry);
                if (Directory.Exists(entry))
                {
                    // Directory entries get a trailing slash, and files are copied in under their
                    // relative names.
                    zip.CreateEntry(name + "/");
                }
                else
                {
                    zip.CreateEntryFromFile(entry, name);
                }
            }

            // Returning keeps zip output out of the tar path below.
            return;
        }

        // The using declarations dispose in reverse order: the tar writer finishes its entries
        // first, then the gzip stream flushes, then the file closes.
        using var output = type == ArchiveType.TarGz ? new GZipStream(stream, CompressionLevel.Optimal) : (Stream)stream;
        using var tar = new TarWriter(output);
        foreach (var entry in entries)
        {
            // The writer reads each file or directory from disk, and directory names carry no
            // trailing slash.
            tar.WriteEntry(entry, Path.GetRelativePath(baseDirectory, entry));
        }
    }

    // The freedesktop.org trash of the user: $XDG_DATA_HOME/Trash, else ~/.local/share/Trash.
    public static void MoveToTrash(string path)
    {
        // DoNotVerify returns the path even if the folder does not exist yet.
        var dataHome = Environment.GetFolderPath(
            Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);
        var trash = Path.Combine(dataHome, "Trash");
        var name = Path.GetFileName(path);
        // Each candidate is built from the original name, so a taken "a.txt" tries "a.txt.1", then
        // "a.txt.2", and so on.
        for (var i = 1; Path.Exists(Path.Combine(trash, "files", name)); i++)
        {
            name = $"{Path.GetFileName(path)}.{i}";
        }

        Directory.CreateDirectory(Path.Combine(trash, "files"));
        Directory.CreateDirectory(Path.Combine(trash, "info"));
        if (Directory.Exists(path))
        {
            Directory.Move(path, Path.Combine(trash, "files", name));
        }
        else
        {
            File.Move(path, Path.Combine(trash, "files", name));
        }

        // The info file shares the chosen name. Each path segment is percent-escaped with the
        // slashes kept, so "/tmp/my file" becomes "/tmp/my%20file". The date is local time without
        // a zone.
        File.WriteAllText(
            Path.Combine(trash, "info", name + ".trashinfo"),
            $"[Trash Info]\nPath={string.Join('/', path.Split('/').Select(Uri.EscapeDataString))}\nDeletionDate={DateTime.Now:yyyy-MM-ddTHH:mm:ss}\n");
    }

    public static void Delete(string path)
    {
        if (Directory.Exists(path))
        {
            // The delete is recursive, removing the whole tree.
            Directory.Delete(path, true);
        }
        else
        {
            File.Delete(path);
        }
    }
}
