/*
 * Loads the StartupConfig CSV from Resources and applies it: it sets the HTTP resource path and
 * the force-local flag on ResourceLoadConfig, and on iOS and Android the flag is always false.
 */
using UnityEngine;

public class StartupConfig
{
    public const string STARTUP_CONFIG = "StartupConfig";

    public StartupConfig()

    {
    }

    public void Init()
    {
        TextAsset ta = Resources.Load("Csv/StartupConfig") as TextAsset;
        GemConfig g_config = new GemConfig(ta);
        // The path is assigned inside the Debug.Log argument, so removing this log line would also
        // remove the path setting.
        Debug.Log("strHttpResPath(" + (ResourceLoadConfig.ResourcesURLPath = g_config.GetString("http_resource_path", string.Empty)) + ")");
        bool bIsFroceLocal = g_config.GetBool("load_is_force_local", false);

        if (RuntimePlatform.IPhonePlayer == Application.platform || RuntimePlatform.Android == Application.platform)
        {
            bIsFroceLocal = false;
        }
        ResourceLoadConfig.SetIsForceLocal(bIsFroceLocal);

        Debug.Log("bIsFroceLocal(" + bIsFroceLocal + ")");
    }
}
