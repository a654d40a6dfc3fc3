using UnityEngine;
using System;

public class MyPackageNameGetter : MonoBehaviour {

	AndroidJavaClass adAdapterClass;


    public static string packName;
    public int myInt;
    public int[] myIntArray;


    static MyPackageNameGetter  packageNameObject;
	// Use this for initialization
	void Start () {
		packageNameObject = this;
		adAdapterClass = new AndroidJavaClass("com.cave.run.a3d.running.game.MyADAdapter");
		// Asks the Java side to fill pkgName, which GiveMePackageName reads later.
		adAdapterClass.CallStatic("packageName");

	}

	/// <summary>
	/// Valid only after Start has run on some instance; before that packageNameObject is null and
	/// this throws.
	/// </summary>
	public static String GiveMePackageName()
	{
		
        packName = packageNameObject.adAdapterClass.GetStatic<string>("pkgName");
        
        return packName;
	}
}
