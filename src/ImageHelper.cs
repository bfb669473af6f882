/*
 * Sets or returns sprites either from Resources by full path or from named asset bundles by file
 * name alone.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public static class ImageHelper
{
	internal static Sprite loadHeroImage(string path) {
        // Yields null when the asset is missing or is not a Sprite.
        var spr = Resources.Load(path, typeof(Sprite)) as Sprite;
        return spr;
	}

    public static void setIconImage(this Image img, string path)
    {
        img.sprite = Resources.Load(path, typeof (Sprite)) as Sprite;
    }

    // 일반 이미지를 쓸 때 (skill, itembox, ...)
    public static void setIcon(this Image img, string path)
    {
        var bundle = "icon";
        // Only the file name is kept, so "ui/skill/slash" loads the asset "slash" from the icon
        // bundle; setHero and setDeckHero use the same bundle and lookup.
        var assetName = Path.GetFileName(path);
        img.sprite = AssetBundleManager.LoadSprite(bundle, assetName);
    }

    // 정방형 이미지를 쓸 때 (준비중)
    public static void setHero(this Image img, string path)
    {
        var bundle = "icon";
        var assetName = Path.GetFileName(path);
        img.sprite = AssetBundleManager.LoadSprite(bundle, assetName);
    }

    // 덱슬롯 이미지
    public static void setDeckHero(this Image img, string path)
    {
        var bundle = "icon";
        var assetName = Path.GetFileName(path);
        img.sprite = AssetBundleManager.LoadSprite(bundle, assetName);
    }

    // 배경
    public static void setBackground(this Image img, string path)
    {
        // Same lookup against the background bundle; setTutorialImg uses the character bundle.
        var bundle = "background";
        var assetName = Path.GetFileName(path);
        img.sprite = AssetBundleManager.LoadSprite(bundle, assetName);
    }

    // 튜토리얼
    public static void setTutorialImg(this Image img, string path)
    {
        var bundle = "character";
        var assetName = Path.GetFileName(path);
        img.sprite = AssetBundleManager.LoadSprite(bundle, assetName);
    }
}
