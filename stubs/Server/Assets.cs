using System.Security.Cryptography;
using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// The asset index {files:[{name, hash, size, remoteRelativePath}]} and its files, from
/// data/assets/. The one bundle there, atlas.bundle, is served as `<res>.bundle` for every
/// resolution. hash = MD5 of the file as lower-case hex.
/// </summary>
public static class Assets
{
    private const string Bundle = "atlas.bundle";

    private static string Root => Path.Combine(Data.Dir, "assets");

    public static string Index(string res)
    {
        var files = new JsonArray();
        foreach (var path in Directory.GetFiles(Root, "*", SearchOption.AllDirectories).OrderBy(p => p))
        {
            var rel = Path.GetRelativePath(Root, path).Replace('\\', '/');
            var name = rel == Bundle ? res + ".bundle" : rel;
            files.Add(new JsonObject
            {
                ["name"] = name,
                ["hash"] = Md5(path),
                ["size"] = new FileInfo(path).Length,
                ["remoteRelativePath"] = name,
            });
        }
        return new JsonObject { ["files"] = files }.ToJsonString();
    }

    public static byte[] File(string rel)
    {
        if (rel.EndsWith(".bundle")) rel = Bundle;
        var path = Path.GetFullPath(Path.Combine(Root, rel));
        if (!path.StartsWith(Path.GetFullPath(Root) + Path.DirectorySeparatorChar) || !System.IO.File.Exists(path))
            return null;
        return System.IO.File.ReadAllBytes(path);
    }

    /// <summary>A short digest of every file's hash.</summary>
    public static string Version()
    {
        var all = string.Join(",", Directory.GetFiles(Root, "*", SearchOption.AllDirectories).OrderBy(p => p).Select(Md5));
        return Convert.ToHexStringLower(MD5.HashData(System.Text.Encoding.UTF8.GetBytes(all))).Substring(0, 8);
    }

    private static string Md5(string path)
    {
        using var stream = System.IO.File.OpenRead(path);
        return Convert.ToHexStringLower(MD5.HashData(stream));
    }
}
