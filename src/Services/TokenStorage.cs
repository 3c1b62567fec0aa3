using System.IO;

namespace DallaTor.Shell.Services;

public class TokenStorage
{
    /// <summary>
    /// DallaTor/token under the user's application-data folder.
    /// </summary>
    private static readonly string TokenPath = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DallaTor", "token");

    public void SaveToken(string token)
    {
        // WriteAllText fails when the DallaTor folder is missing, so create it first.
        Directory.CreateDirectory(Path.GetDirectoryName(TokenPath)!);
        File.WriteAllText(TokenPath, token);
    }

    public void ClearToken()
    {
        // Clearing when no token was saved does nothing.
        if (File.Exists(TokenPath))
            File.Delete(TokenPath);
    }
}
