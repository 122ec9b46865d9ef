/*
 * Each OnGUI call rebuilds one text block of device, graphics, operating system and feature values
 * from SystemInfo and draws it in a text area.
 */
using UnityEngine;

public class ZZSystemInfo : MonoBehaviour {
    void OnGUI()
    {
    string info = string.Empty;

    info += "\n deviceModel:" + SystemInfo.deviceModel;
    info += "\n deviceName:" + SystemInfo.deviceName;
    info += "\n deviceType:" + SystemInfo.deviceType;
    info += "\n deviceUniqueIdentifier:" + SystemInfo.deviceUniqueIdentifier;
    
    // The lines holding only a space split the block into groups.
    info += "\n ";
    info += "\n graphicsDeviceID:" + SystemInfo.graphicsDeviceID;
    info += "\n graphicsDeviceName:" + SystemInfo.graphicsDeviceName;
    info += "\n graphicsDeviceVendor:" + SystemInfo.graphicsDeviceVendor;
 	info += "\n graphicsMemorySize:" + SystemInfo.graphicsMemorySize;
    info += "\n graphicsPixelFillrate:" + SystemInfo.graphicsPixelFillrate;
    info += "\n graphicsShaderLevel:" + SystemInfo.graphicsShaderLevel;
    
    info += "\n ";
    info += "\n operatingSystem:" + SystemInfo.operatingSystem;
 	info += "\n processorType:" + SystemInfo.processorType;
 	info += "\n processorCount:" + SystemInfo.processorCount;
     
    
    info += "\n ";
    info += "\n supportedRenderTargetCount:" + SystemInfo.supportedRenderTargetCount;
    info += "\n supports3DTextures:" + SystemInfo.supports3DTextures;
    info += "\n supportsComputeShaders:" + SystemInfo.supportsComputeShaders;
    info += "\n supportsShadows:" + SystemInfo.supportsShadows;
    
    
    
    // A 10-pixel margin on each side, e.g. 10,10,1260,700 on a 1280x720 screen. The block is
    // rebuilt on every call, so text typed into the area is not kept.
    GUI.TextArea(new Rect(10, 10, Screen.width-20, Screen.height-20), info);
}
}
