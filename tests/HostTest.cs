using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example host on a prefs file of its own and keeps what the engine prints.</summary>
public abstract class HostTest : IDisposable {
	protected readonly List<string> output = new List<string>();
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	protected HostTest() {
		Engine.Output = output.Add;
		PlayerPrefs.FilePath = prefs;
		Host.bundleIdentifier = "";
		Host.market = Market.GooglePlay;
	}

	protected void Start() {
		Host.Start(prefs);
	}

	/// <summary>Menu, Play, and the first control layout chosen in the city.</summary>
	protected GameController2 OpenCity() {
		Start();
		Run("click BtnPlay OnBtnPlay", "wait 2.1", "click BtnControl0 SetControlType 0");
		return Get<GameController2>("MAIN");
	}

	protected void Run(params string[] lines) {
		foreach(string line in lines) {
			Host.Run(line);
		}
	}

	protected GameObject Find(string name) {
		return Host.Find(name);
	}

	protected T Get<T>(string name) where T : Component {
		return Find(name).GetComponent<T>();
	}

	protected bool Printed(string text) {
		return output.Any(line => line.Contains(text));
	}

	public void Dispose() {
		File.Delete(prefs);
	}
}
