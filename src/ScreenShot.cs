/*
 * Captures the screen to a PNG named by timestamp in the app's persistent data folder, either by
 * reading the frame into a texture or through Unity's screenshot call.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;

public class ScreenShot : MonoBehaviour
{
    static string pathName = null;
    static string fileName = null;
    static string fullName = null;

    // 获取屏幕路径
    public static string GetCurrentScreenPath()
    {
        // GetCurrentScreenPath must run first, because both captures write to the fullName it
        // sets; two calls within one second give the same name.
        fileName = "/" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
        pathName = Application.persistentDataPath;
        fullName = pathName + fileName;
        return fullName;
    }

    // 方法一：通过Cache截图
    IEnumerator GetCaptureByCache()
    {
        // Waits until the frame has rendered, so ReadPixels copies a finished image.
        yield return new WaitForEndOfFrame();

        // 屏幕截图
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, true);

        byte[] imagebytes = tex.EncodeToPNG();
        Destroy(tex);

        //保存图片
        File.WriteAllBytes(fullName, imagebytes);
    }

    // 方法二：通过屏幕API截图
    static void GetCaptureByAPI()
    {
        // 不要使用输出路径的API截图
        Application.CaptureScreenshot(fullName);
    }

}
