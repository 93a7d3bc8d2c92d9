using System;
using System.IO;
using UnityEngine;

namespace Velnotia.CrossPromo
{
    public static class Utils
    {
        /// <summary>
        /// Where the downloaded promo icon is kept.
        /// </summary>
        public static string GetImagePath()
        {
            return Path.Combine(Application.persistentDataPath, "crosspromo_icon.png");
        }

        public static Sprite GetPromoSprite()
        {
            var texture = new Texture2D(2, 2);
            texture.LoadImage(File.ReadAllBytes(GetImagePath()));
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }

        /// <summary>
        /// Parses "RRGGBB" or "RRGGBBAA", with or without a leading '#'; no alpha means opaque.
        /// </summary>
        public static Color HexStrToColor(string hex)
        {
            hex = hex.TrimStart('#');
            byte a = hex.Length >= 8 ? Convert.ToByte(hex.Substring(6, 2), 16) : (byte)255;
            return new Color32(Convert.ToByte(hex.Substring(0, 2), 16), Convert.ToByte(hex.Substring(2, 2), 16),
                Convert.ToByte(hex.Substring(4, 2), 16), a);
        }
    }
}
