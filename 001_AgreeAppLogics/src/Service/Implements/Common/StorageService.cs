/*
 * Stores values as JSON strings in MAUI Preferences or SecureStorage, and copies a legacy property
 * file into Preferences. The Get and Set pairs share the private Serialize and Deserialize
 * helpers, so a null value becomes a null string and a missing entry reads back as default(T).
 * MigrateDataStorage on Android first calls CheckInIsolatedStorage, which fills the
 * _targetIsolatedForms field that the migration then opens. Otherwise the file is read from the
 * application IsolatedStorage store. Both branches read a binary-XML Dictionary<string, object>,
 * write its string values into Preferences, then delete the file.
 */
using System.Runtime.Serialization;
using System.Xml;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Util;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using static System.Environment;

namespace AgreeApp.Logics.Service.Implements.Common;

/// <summary>
/// ストレージサービス
/// </summary>
public class StorageService : IStorageService
{
	/// <summary>
	/// This file name is looked for both under ApplicationData/.isolated-storage and inside the
	/// application IsolatedStorage store.
	/// </summary>
	private const string PropertyStoreFile = "PropertyStore.forms";

	/// <summary>
	/// Set by CheckInIsolatedStorage and read by MigrateDataStorage; it stays null until that check
	/// has run.
	/// </summary>
	private string _targetIsolatedForms;

	/// <summary>
	/// データ取得（非同期）
	/// </summary>
	/// <typeparam name="T">データ型</typeparam>
	/// <param name="key">キー</param>
	/// <returns>タスクデータ</returns>
	public Task<T> GetAsync<T>(string key)
	{
		// Only a null key is rejected here; an empty key passes through, unlike in
		// GetOrCreateAsync.
		if (key == null)
			throw new NullReferenceException("Should not write a null key.");

		// A missing key yields the null default, which Deserialize maps to default(T), for example
		// 0 for int.
		var sValue = Preferences.Default.Get<string>(key: key, default, sharedName: default);
		return Task.FromResult(Deserialize<T>(sValue?.ToString()));
	}

	/// <summary>
	/// データ取得（非同期）
	/// </summary>
	/// <typeparam name="T">データ型</typeparam>
	/// <param name="key">キー</param>
	/// <param name="defaultValue">デフォルト値</param>
	/// <returns>タスクデータ</returns>
	public async Task<T> GetOrCreateAsync<T>(string key, T defaultValue)
	{
		if (string.IsNullOrEmpty(key))
			throw new ArgumentNullException(nameof(key));

		// An existing key returns its stored value, which may differ from defaultValue; a missing
		// key gets defaultValue written first, so the next call finds it.
		if (Preferences.Default.ContainsKey(key, null))
			return await GetAsync<T>(key);

		await SetAsync(key, defaultValue);
		return defaultValue;
	}

	/// <summary>
	/// データ削除
	/// </summary>
	/// <param name="key">キー</param>
	/// <returns>true: 成功/ false: 失敗</returns>
	public bool Remove(string key)
	{
		// Remove, then check again: the result is true whenever the key is absent afterwards,
		// including when it never existed.
		Preferences.Default.Remove(key: key, default);
		return !Preferences.Default.ContainsKey(key:key, default);
	}

	/// <summary>
	/// データ保存
	/// </summary>
	/// <typeparam name="T">データ型</typeparam>
	/// <param name="key">キー</param>
	/// <param name="value">データ</param>
	/// <returns>タスク結果</returns>
	public Task SetAsync<T>(string key, T value)
	{
		if (key == null)
			throw new NullReferenceException("Should not write a null key.");

		// Example: 42 is stored as the text 42, and a string abc is stored with JSON quotes around
		// it.
		string sValue = Serialize(value);
		Preferences.Default.Set(key: key, sValue, default);
		return Task.CompletedTask;
	}

	/// <summary>
	/// キー存在確認
	/// </summary>
	/// <param name="key">キー</param>
	/// <returns></returns>
	public bool HasKey(string key)
	{
		return Preferences.Default.ContainsKey(key, default);
	}

	/// <summary>
	/// セキュアストレージ取得
	/// </summary>
	/// <param name="key">キー</param>
	/// <returns>データ</returns>
	public async Task<T> GetSecureAsync<T>(string key)
	{
		// A missing secure key comes back as null, which Deserialize turns into default(T).
		var str = await SecureStorage.Default.GetAsync(key);
		return Deserialize<T>(str);
	}

	/// <summary>
	/// セキュアストレージ作成
	/// </summary>
	/// <param name="key">キー</param>
	/// <param name="defaultValue">デフォルト値</param>
	/// <returns></returns>
	public async Task<T> GetSecureOrCreateAsync<T>(string key, [System.Diagnostics.CodeAnalysis.NotNull] T defaultValue)
	{
		var str = await SecureStorage.Default.GetAsync(key);
		// Only a null string counts as absent, so a stored entry is returned even if it
		// deserializes to default(T).
		if (str != null)
		{
			return Deserialize<T>(str);
		}
		else
		{
			// The default is persisted before it is returned, so later reads take the first
			// branch.
			await SetSecureAsync(key, defaultValue);
			return defaultValue;
		}
	}

	/// <summary>
	///セキュアストレージ削除
	/// </summary>
	/// <param name="key">キー</param>
	/// <returns></returns>
	public bool RemoveSecure(string key)
	{
		return SecureStorage.Default.Remove(key);
	}

	/// <summary>
	///セキュアストレージ保存
	/// </summary>
	/// <param name="key">キー</param>
	/// <param name="value">値</param>
	/// <returns></returns>
	public Task SetSecureAsync<T>(string key, [System.Diagnostics.CodeAnalysis.NotNull] T value)
	{
		var str = Serialize(value);
		return SecureStorage.Default.SetAsync(key, str);
	}

	private JsonSerializerSettings DefaultJsonSettings()
	{
		// A new settings object is built on each call; invariant culture keeps number and date
		// text the same on every device locale.
		return new JsonSerializerSettings
		{
			Culture = System.Globalization.CultureInfo.InvariantCulture,
			NullValueHandling = NullValueHandling.Include,
		};
	}

	private string Serialize<T>(T data)
	{
		// Null passes through as null, matching Deserialize, which maps a null string back to
		// default.
		return data == null ? null : JsonConvert.SerializeObject(data, DefaultJsonSettings());
	}

	private T Deserialize<T>(string json)
	{
		return json == null ? default : JsonConvert.DeserializeObject<T>(json, DefaultJsonSettings());
	}

	/// <summary>
	/// セキュアストレージ全削除
	/// </summary>
	public void RemoveAllSecure()
	{
		SecureStorage.Default.RemoveAll();
	}

	/// <summary>
	/// 保存データベース確認
	/// </summary>
	/// <returns>trueの場合存在、falseの場合しない</returns>
	internal bool CheckInIsolatedStorage()
	{
		var sSpecialPath = SpecialFolder.ApplicationData;
		// Builds ApplicationData/.isolated-storage/PropertyStore.forms and saves it in the field
		// even when the file is missing.
		var targetIsolatedForms = Path.Combine(GetFolderPath(sSpecialPath), ".isolated-storage/" + PropertyStoreFile);
		_targetIsolatedForms = targetIsolatedForms;
		var isolatedStorageFilesExits = File.Exists(targetIsolatedForms);
		if (!isolatedStorageFilesExits)
		{
			// The log text holds the literal word targetIsolatedForms, not the path.
			Ioc.Current?.Resolve<ILogService>()?.Log(nameof(targetIsolatedForms) + " does not exist", nameof(CheckInIsolatedStorage));
			return false;
		}
		return true;
	}

	/// <summary>
	/// データベースの移行
	/// </summary>
	/// <returns></returns>
	public Task MigrateDataStorage()
	{
		// The short-circuit runs CheckInIsolatedStorage only on Android, and it must run before
		// _targetIsolatedForms is opened below.
		if (CommonUtilities.IsAndroidPlatform && CheckInIsolatedStorage())
		{
			using (var stream = File.OpenRead(_targetIsolatedForms))
			using (var reader = XmlDictionaryReader.CreateBinaryReader(stream, XmlDictionaryReaderQuotas.Max))
			{
				// An empty file skips deserialization but is still deleted afterwards.
				if (stream.Length != 0)
				{
					try
					{
						var ser = new DataContractSerializer(typeof(Dictionary<string, object>));
						var dic = (IDictionary<string, object>)ser.ReadObject(reader);
						foreach (var prop in dic)
						{
							var key = prop.Key;
							// The old key is removed first so the migrated value replaces it.
							if (HasKey(key))
								Remove(key);

							// A value that is not a string becomes null through the as cast.
							var sValue = prop.Value as string;
							Preferences.Default.Set(key: key, sValue, default);
						}
					}
					catch (Exception ex)
					{
						// A read error is logged and swallowed, so the loop stops and the file is
						// still deleted.
						Ioc.Current?.Resolve<ILogService>()?.Log("Could not deserialize properties: " + ex.Message, nameof(MigrateDataStorage));
					}
				}
			}
			// Runs after both using blocks have closed the stream, whether the read succeeded or a
			// caught error occurred.
			File.Delete(_targetIsolatedForms);
		}
		else
		{
			// MIGRATE PROPERTIES FROM IsolatedStorage(old implementation)
			var isolatedStorageFile = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication();
			// Reached on platforms other than Android, and on Android when the ApplicationData
			// file is missing.
			if (!isolatedStorageFile.FileExists(PropertyStoreFile))
			{
				Ioc.Current?.Resolve<ILogService>()?.Log("PropertyStoreFile or TargetIsolatedForms does not exist.", nameof(MigrateDataStorage));
				return Task.CompletedTask;
			}
			// The entries are copied the same way as in the Android branch.
			using (var stream = isolatedStorageFile.OpenFile(PropertyStoreFile, FileMode.Open, FileAccess.Read))
			using (var reader = XmlDictionaryReader.CreateBinaryReader(stream, XmlDictionaryReaderQuotas.Max))
			{
				if (stream.Length != 0)
				{
					try
					{
						var ser = new DataContractSerializer(typeof(Dictionary<string, object>));
						var dic = (IDictionary<string, object>)ser.ReadObject(reader);
						foreach (var prop in dic)
						{
							var key = prop.Key;
							if (HasKey(key))
								Remove(key);

							var sValue = prop.Value as string;
							Preferences.Default.Set(key: key, sValue, default);
						}
					}
					catch (Exception ex)
					{
						Ioc.Current?.Resolve<ILogService>()?.Log("Could not deserialize properties: " + ex.Message, nameof(MigrateDataStorage));
					}
				}
			}
			// The store file is deleted once its stream is closed, even after a caught read error.
			isolatedStorageFile.DeleteFile(PropertyStoreFile);
		}
		return Task.CompletedTask;
	}
}
