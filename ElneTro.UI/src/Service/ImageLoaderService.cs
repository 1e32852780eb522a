/*
 * Loads images once per resolved path into a process-wide cache of frozen ImageSource objects,
 * using a fallback file when the requested one is missing.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ElneTro.UI.Service;

public static class ImageLoaderService
{
    private static readonly ConcurrentDictionary<string, ImageSource> _cache = new();

    public static ImageSource Get(string path, string fallbackPath)
    {
        // Only path is checked on disk; a missing fallback fails in the loader below and yields
        // null.
        string finalPath = File.Exists(path) ? path : fallbackPath;

        var image = _cache.GetOrAdd(finalPath, key =>
        {
            try
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();

                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.UriSource = new Uri(key, UriKind.Absolute);

                bitmap.EndInit();
                bitmap.Freeze(); // threads + performance
                return bitmap;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[ImageLoaderService] Erreur lors du chargement de l'image '{key}' : {ex.Message}");
                return null;
            }
        });

        // Failed loads are evicted so the next call retries instead of reusing a cached null.
        if (image == null)
            _cache.TryRemove(finalPath, out _);

        return image;
    }
}
