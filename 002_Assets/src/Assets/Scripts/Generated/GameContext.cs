public class GameContext {
	#region constructer
	private GameContext() {
	}
	#endregion
	public enum ConnectServer{
		development = 0,
		staging,
		production,
	}

	public static readonly GameContext Instance = new GameContext();

	/// <summary>
	/// デバックモードのフラグ
	/// 開発チェック項目などが全てtrueになります
	/// </summary>
	public bool DFDebug {
		get {
			#if UNITY_EDITOR
			return true;
			#else
			return false;
			#endif
		}
	}

	public bool UseProxy = false;
	public string ProxyHost = "203.0.113.10";
	public int proxyPort = 8080;

	public int MajorVersion = 2;
	public int MinorVersion = 1;
	public int Build = 16;

	public int Version {
	  	get {
	    	string version = string.Format ("{0:D2}{1:D2}{2:D2}",MajorVersion,MinorVersion,Build);
	    	return int.Parse (version);
	  	}
	}

	public string VersionString {
		get {
			return string.Format ("{0}.{1}.{2}",MajorVersion,MinorVersion,Build);
		}
	}
	public readonly string VersionUpUrl = "http://game-portal.example/upgrade/";
	public readonly string MaintenanceUrl = "http://game-portal.example/maintenance/";
	public readonly string TOSUrl = "http://game-portal.example/terms/";
	public readonly string PrivacyUrl = "http://www.publisher.example/mprivacy/";
	public readonly string WikiUrl = "http://wiki.game-portal.example/";
	public readonly string SupportUrl = "http://help.game-portal.example/";
	public readonly string AssetBundlePackageFile = "p000";
	public readonly string AssetBundlePackageInternalFile = "assetbundle_files";
	public readonly string StreamedSceneName = "s000";
	public readonly string DataTablePackageFile = "a000";
	public readonly string MonsterIconPackageFile = "a001";

	public string LoginURI() {
		return (
			"https://bootstrap.game-portal.example/service/"
		);
	}

	public string Device {
		get {
			return UnityEngine.SystemInfo.deviceName;
		}
	}

	public int DeviceType {
		get {
			return 2;
		}
	}

	public string DeviceModel {
	  get {
      string model = UnityEngine.SystemInfo.deviceModel;
      if (string.IsNullOrEmpty (model)) {
        return string.Empty;
      } else {
        return model;
      }
	  }
	}
}
