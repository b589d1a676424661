using UnityEngine;
using System.IO;

// Helpers that every screen uses.
public static class SFun {

    // The descendant of that name at any depth, hidden ones included; null when there is none.
    public static GameObject getChildGameObject(GameObject fromGameObject, string withName) {
        foreach (Transform t in fromGameObject.transform.GetComponentsInChildren<Transform>(true)) {
            if (t.gameObject.name == withName)
                return t.gameObject;
        }
        return null;
    }

    // Writes the texture as a PNG into the app's data folder.
    public static void SaveTextureToFile(Texture2D texture, string fileName) {
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, fileName + ".png"), texture.EncodeToPNG());
    }

    // Sets the width and keeps the height.
    public static void SetWidth(this RectTransform rt, float width) {
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
    }
}
