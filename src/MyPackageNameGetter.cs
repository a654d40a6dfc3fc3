using UnityEngine;
using System;

public class MyPackageNameGetter : MonoBehaviour {

	AndroidJavaClass ppClass;


    public static string packName;
    public int myInt;
    public int[] myIntArray;


    static MyPackageNameGetter  pakageNameObject;
	// Use this for initialization
	void Start () {
		pakageNameObject = this;
		ppClass = new AndroidJavaClass("com.cave.run.a3d.running.game.MyADAdapter");
		// Asks the Java side to fill pkgName, which GiveMePackageName reads later.
		ppClass.CallStatic("packageName");

	}

	/// <summary>
	/// Valid only after Start has run on some instance; before that pakageNameObject is null and
	/// this throws.
	/// </summary>
	public static String GiveMePackageName()
	{
		
        packName = pakageNameObject.ppClass.GetStatic<string>("pkgName");
        
        return packName;
	}
}
