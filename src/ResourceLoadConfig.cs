/*
 * Static configuration and path rules for resource files. Each type maps to a folder prefix and an
 * extension, and a file name is the prefix, then the lowercased name, then the extension. GetURL
 * chooses streaming assets in force-local mode, a downloaded copy under persistentDataPath when
 * both the file and its version entry exist, or otherwise an HTTP URL built on ResourcesURLPath.
 * SaveDownloadToLocal writes fetched bytes to the persistent path and records them in
 * s_ResLoadVerControl. The version-file calls pass through to that object only while downloading
 * to local is enabled, and force-local mode turns that off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// 资源加载配置;路径,CODE
/// </summary>
public class ResourceLoadConfig
{
	/// <summary>
	/// Both maps are filled in the static constructor for all eight types; any other type would
	/// throw KeyNotFoundException in GetFileNameContainPrefix.
	/// </summary>
	public static Dictionary< ResourceLoadType, string > s_mapPrefix;
	public static Dictionary< ResourceLoadType, string > s_mapPostfix;
	public static string[] AUDIO_SUB_DIR_ARRAY = new string[] { "battle", "bgm/uibgm", "skill", "cutin", "duibai/choukaduibai" };
	private static bool m_sbIsForceLocal = false;
	private static bool m_sbIsDownloadToLocal = true;
	/// <summary>
	/// When false, LoginResPreLoad queues nothing at startup.
	/// </summary>
	private static bool m_sbIsUseBundle = false;		//bundle是具有平台依赖的，同一个项目在另外一个平台中是无法使用的。

	public const int MAX_THREAD_NUM = 5;

	/// <summary>
	/// Placed before a random number appended to the URL so each request URL differs.
	/// </summary>
	public const string SEPARATOR = "?";
	private const string HTTP_RESOURCE_PATH = "192.168.1.23:10080/BundleResources/android"; //内网测试版本的http
	private static string m_ResourcesURLPath = string.Empty;

	public static ResourceLoadVerControl s_ResLoadVerControl;

	static ResourceLoadConfig()
	{
		Dictionary< ResourceLoadType, string > mapPrefix = new Dictionary<ResourceLoadType, string>();
		mapPrefix.Add( ResourceLoadType.Text, "Text/" );
		mapPrefix.Add( ResourceLoadType.Table, "CsvData/" );
		mapPrefix.Add( ResourceLoadType.Audio, "Audios/" );
		mapPrefix.Add( ResourceLoadType.Actor, "Actor/" );
		mapPrefix.Add( ResourceLoadType.Level, "Level/" );
		mapPrefix.Add( ResourceLoadType.Simple, "SimplePreb/" );
		mapPrefix.Add( ResourceLoadType.Images, "Images/" );
		mapPrefix.Add( ResourceLoadType.Effects, "Effects/" );
		s_mapPrefix = mapPrefix;
		Dictionary< ResourceLoadType, string > mapPostfix = new Dictionary<ResourceLoadType, string>();
		mapPostfix.Add( ResourceLoadType.Text, ".txt" );
		mapPostfix.Add( ResourceLoadType.Table, ".unity3d" );
		mapPostfix.Add( ResourceLoadType.Audio, ".unity3d" );
		mapPostfix.Add( ResourceLoadType.Actor, ".unity3d" );
		mapPostfix.Add( ResourceLoadType.Level, ".unity3d" );
		mapPostfix.Add( ResourceLoadType.Simple, ".unity3d" );
		mapPostfix.Add( ResourceLoadType.Images, ".unity3d" );
		mapPostfix.Add( ResourceLoadType.Effects, ".unity3d" );
		s_mapPostfix = mapPostfix;
		s_ResLoadVerControl = new ResourceLoadVerControl();
	}

	/// <summary>
	/// Falls back to the built-in host path when the value is unset or has been set to an empty
	/// string.
	/// </summary>
	public static string ResourcesURLPath
	{
		get
		{
			if ( string.IsNullOrEmpty( m_ResourcesURLPath ) )
			{
				return HTTP_RESOURCE_PATH;
			}
			return m_ResourcesURLPath;
		}
		set
		{
			m_ResourcesURLPath = value;
		}
	}
	
	public static string GetURL( ResourceLoadType typeRes, string strName )
	{
		string strURL = string.Empty;
		if ( m_sbIsForceLocal )
		{
			strURL = GetForceLocalResPath( typeRes, strName );
		}
		else
		{
			if ( IsFitLocalResExist( typeRes, strName ) )
			{
				return GetLocalDownloadResFilePath( typeRes, strName );
			}
			strURL = "http://" + ResourcesURLPath + "/" + GetFileNameContainPrefix( typeRes, strName );
		}
		
		return strURL;
	}

	/// <summary>
	/// Never uses the downloaded copy; it appends "?" and Random.value, for example
	/// "...hero.unity3d?0.374".
	/// </summary>
	public static string GetURLWithRandomVer( ResourceLoadType typeRes, string strName )
	{
		if ( m_sbIsForceLocal )
		{
			return GetForceLocalResPath( typeRes, strName );
		}

		return "http://" + ResourcesURLPath + "/" + GetFileNameContainPrefix( typeRes, strName )
			+ SEPARATOR + UnityEngine.Random.value;
	}

	/// <summary>
	/// 获得强制使用本地资源加载的路径
	/// </summary>
	/// <param name="typeRes"></param>
	/// <param name="strName"></param>
	/// <returns></returns>
	static string GetForceLocalResPath( ResourceLoadType typeRes, string strName )
	{
		string strURL = string.Empty;
		string path = Application.streamingAssetsPath;
		if (Application.isEditor)
		{
			path = path.Replace("Assets/StreamingAssets", string.Empty);
			path += "Export";
		}
		if ( Application.platform == RuntimePlatform.Android )
		{
			strURL = path;
		}
		else
		{
			strURL = "file://" + path;
		}

		bool bEndWithSeparator = strURL.EndsWith( "/" );
		if (!bEndWithSeparator)
		{
			strURL += "/";
		}
		strURL += GetFileNameContainPrefix( typeRes, strName );

		return strURL;
	}
	
	/// <summary>
	/// 带文件夹前缀的文件名
	/// </summary>
	/// <param name="typeRes"></param>
	/// <param name="strName"></param>
	/// <returns></returns>
	public static string GetFileNameContainPrefix( ResourceLoadType typeRes, string strName )
	{
		// Only the name is lowercased; the prefix and extension keep their case.
		return s_mapPrefix[typeRes] + strName.ToLower() + s_mapPostfix[typeRes];
	}

	public static void SaveDownloadToLocal( ResourceLoadType typeRes, string strName, byte[] aTextContent )
	{
		if ( !m_sbIsForceLocal && IsDownloadToLocal() )
		{
			// Nothing is written when both the version entry and the file are already present.
			if ( s_ResLoadVerControl.IsLocalVerExist( typeRes, strName ) && IsLocalResFileExist( typeRes, strName ) )
			{
				return;
			}
			string strTempName = strName.ToLower();
			string strFileName = GetLocalResFilePath( typeRes, strTempName );
			// Removing name plus extension from the full path leaves the type folder, for example
			// persistentDataPath + "/Actor/".
			string strParentPath = strFileName.Replace(strTempName + s_mapPostfix[typeRes], string.Empty);
			if ( !Directory.Exists( strParentPath ) )
			{
				Directory.CreateDirectory( strParentPath );
			}
			// Names with subfolders need those folders too; "bgm/uibgm/main" under Audios/ creates
			// ".../Audios/bgm/uibgm/".
			if (strTempName.Contains("/"))
			{
				int index = strTempName.LastIndexOf("/");
				string fileDir = strParentPath + strTempName.Substring( 0, index + 1 );
				if (!Directory.Exists(fileDir))
				{
					Directory.CreateDirectory(fileDir);
				}
			}
			Debug.Log( "SaveDownloadToLocal:strFileName(" + strFileName + "),aTextContent(" + aTextContent.Length + ")" );
			// FileMode.Create overwrites any existing file of that name.
			using ( FileStream fs = new FileStream( strFileName, FileMode.Create ) )
			{
				fs.Write( aTextContent, 0, aTextContent.Length );
			}
			string strFileNamePrefix = GetFileNameContainPrefix( typeRes, strTempName );
			// The version is recorded only after the write; if writing throws, no entry is added
			// and IsFitLocalResExist stays false for that file.
			s_ResLoadVerControl.ProcessDownloadFile( strFileNamePrefix );
		}
	}
	
	public static string GetLocalResFilePath( ResourceLoadType typeRes, string strName )
	{
		return GetLocalResDirPath() + GetFileNameContainPrefix( typeRes, strName );
	}
	
	/// <summary>
	/// 目录;目录下面包括CsvData,Actor,Images.。。这些文件目录
	/// </summary>
	/// <returns></returns>
	public static string GetLocalResDirPath()
	{
		string strDir = Application.persistentDataPath;
		// persistentDataPath is given a trailing slash so prefixes can be appended directly.
		bool bEndWithSeparator = strDir.EndsWith( "/" );
		if ( !bEndWithSeparator )
		{
			strDir += "/";
		}
		return strDir;
	}

	/// <summary>
	/// 获得特定类型的目录路径
	/// </summary>
	/// <param name="typeRes"></param>
	/// <returns></returns>
	public static string GetLocalResDirPath( ResourceLoadType typeRes )
	{
		return GetLocalResDirPath() + s_mapPrefix[typeRes];
	}
	
	public static void SetIsForceLocal( bool bIsForceLocal )
	{
		m_sbIsForceLocal = bIsForceLocal;
	}

	//================================

	public static void ProcessCurVerInfo( string strContent )
	{
		if ( IsDownloadToLocal() )
		{
			s_ResLoadVerControl.ProcessCurVerInfo( strContent );
		}
	}
	
	public static void SaveVerFile()
	{
		if ( IsDownloadToLocal() )
		{
			s_ResLoadVerControl.SaveVerFile();
		}
	}

	/// <summary>
	/// 读取本地版本文件
	/// </summary>
	public static void LoadVerFile()
	{
		if ( IsDownloadToLocal() )
		{
			s_ResLoadVerControl.LoadVerFile();
		}
	}

	/// <summary>
	/// 是否需要下载到本地
	/// </summary>
	/// <returns></returns>
	public static bool IsDownloadToLocal()
	{
		bool bIsDownloadToLocal = m_sbIsDownloadToLocal;
		// Force-local mode overrides the download setting.
		if ( m_sbIsForceLocal )
		{
			bIsDownloadToLocal = false;
		}
		return bIsDownloadToLocal;
	}

	/// <summary>
	/// 下载到本地的文件是否存在
	/// </summary>
	/// <param name="strName"></param>
	/// <returns></returns>
	public static bool IsLocalResFileExist( ResourceLoadType typeRes, string strName )
	{
		bool bFileExist = false;
		string strFileName = GetLocalResFilePath( typeRes, strName );
		if ( File.Exists( strFileName ) )
		{
			bFileExist = true;
		}
		return bFileExist;
	}
	
	/// <summary>
	/// 当前的配置和本地的版本匹配,这些条件都返回true,才能使用本地资源
	/// </summary>
	/// <param name="strName"></param>
	/// <returns></returns>
	public static bool IsFitLocalResExist( ResourceLoadType typeRes, string strName )
	{
		// All three must hold; a file without a version entry still makes GetURL fall back to the
		// remote URL.
		if ( IsDownloadToLocal() && IsLocalResFileExist( typeRes, strName ) 
		    && s_ResLoadVerControl.IsLocalVerExist( typeRes, strName ) )
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 读取本地资源的路径
	/// </summary>
	/// <param name="strName"></param>
	/// <returns></returns>
	public static string GetLocalDownloadResFilePath( ResourceLoadType typeRes, string strName )
	{
		string strTempName = strName.ToLower();
		return "file:///" + GetLocalResFilePath( typeRes, strTempName );
	}

	public static string GetResFileString( ResourceLoadType typeRes, string strName )
	{
		string strFileName = GetLocalResFilePath( typeRes, strName );
		string strRes = string.Empty;
		if ( strFileName != string.Empty )
		{
			// A missing file makes the FileStream constructor throw FileNotFoundException; the
			// text is decoded with Encoding.Default.
			FileStream fs = new FileStream( strFileName, FileMode.Open );
			StreamReader sr = new StreamReader( fs, Encoding.Default );
			strRes = sr.ReadToEnd();
			fs.Close();
			fs.GetHashCode();
		}
		return strRes;
	}

	/// <summary>
	/// 去掉资源(有些资源本地文件正在被使用)
	/// </summary>
	/// <param name="strName"></param>
	public static void ResetResource( ResourceLoadType typeRes, string strName )
	{
		// Only the version entry is removed; the file stays, but the next GetURL goes remote
		// because IsFitLocalResExist now fails.
		if ( IsDownloadToLocal() )
		{
			string strFileNamePrefix = GetFileNameContainPrefix( typeRes, strName );
			s_ResLoadVerControl.RemoveVerInfo( strFileNamePrefix );
		}
	}

	public static void SetResourceVersionRand( string strResourceName )
	{
		s_ResLoadVerControl.SetResourceVersionRand( strResourceName );
	}

	public static bool IsUseBundle()
	{
		return m_sbIsUseBundle;
	}

	/// <summary>
	/// 本地资源文件与版本是否匹配
	/// </summary>
	/// <param name="typeRes"></param>
	/// <param name="strName"></param>
	public static bool IsFitLocalVersionResFile( ResourceLoadType typeRes, string strName )
	{
		// Unlike IsFitLocalResExist, this ignores IsDownloadToLocal and treats force-local mode as
		// always fitting.
		bool bIsFit = false;
		if ( !m_sbIsForceLocal )
		{
			if ( IsLocalResFileExist( typeRes, strName ) 
			    && s_ResLoadVerControl.IsLocalVerExist( typeRes, strName ) )
			{
				bIsFit = true;
			}
		}
		else
		{
			bIsFit = true;
		}
		return bIsFit;
	}
}
