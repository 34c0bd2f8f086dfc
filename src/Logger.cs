/*
 * Singleton logger offering Open with a path, Log, LogWarning and LogError with a message, and
 * Close. Their bodies are empty, so calls have no effect.
 */
using System;
using System.IO;

class Logger : Singleton<Logger> {

	private FileStream fsw;
	private StreamWriter sw;
	public Logger ()
	{

	}

	public void Open(string pathname)
	{		
	}

    public void Log(String message)
    {
    }

    public void LogWarning(String message){
    }
    
    public void LogError(String message){
    }

    public void Close() {
    }
}
