using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace SuperMultiMode
{
	/// <summary>
	/// Allows only the types of a registration list to be read from file.
	/// </summary>
	internal sealed class RegistListBinder : SerializationBinder
	{
		/// <summary>
		/// Deserialization is limited to ArrayList, string and object[], matched by type name only;
		/// the assembly name is ignored. Any other type in the file throws SerializationException,
		/// and the load fails.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			if (typeName == typeof(ArrayList).FullName || typeName == typeof(string).FullName || typeName == typeof(object[]).FullName) {
				return Type.GetType(typeName);
			}
			throw new SerializationException(typeName);
		}
	}

	/// <summary>
	/// This is a struct. A copy shares the same ArrayList until either side replaces it in Init or
	/// LoadData. Init must run first, or every list call meets a null m_RegistArray.
	/// </summary>
	public struct REGIST_LIST
	{
		public ArrayList m_RegistArray;
		public string m_strFilePath;    //!< Full path for file.
		/// <summary>
		/// Initialize.
		/// </summary>
		public void Init()
		{
			m_RegistArray = new ArrayList();
		}

		/// <summary>
		/// Set the path for the data file.
		/// </summary>
		/// <param name="strPath">Full path to the data file.</param>
		public void SetFilePath(string strPath)
		{
			m_strFilePath = strPath;
		}

		/// <summary>
		/// Gets the number of registration.
		/// </summary>
		/// <returns>Number of registration.</returns>
		public int GetRegistNum()
		{
			int nNum = 0;
			nNum = m_RegistArray.Count;
			return (nNum);
		}

		/// <summary>
		/// Registers a list.
		/// </summary>
		/// <param name="strData">Data to be registered.</param>
		/// <returns>False on error, true is normal.</returns>
		public bool AddRegist(string strData)
		{
			// Only non-empty strings are checked for duplicates; null and empty strings are
			// appended every time, even when already present.
			if (false == string.IsNullOrEmpty(strData)) {
				if (true == m_RegistArray.Contains(strData)) {
					return (false);
				}
			}

			m_RegistArray.Add(strData);

			return (true);
		}

		/// <summary>
		/// Appends with no duplicate or empty check and always returns true.
		/// </summary>
		public bool AddRegist2(string strData)
		{
			// Add data.
			m_RegistArray.Add(strData);

			return (true);
		}

		/// <summary>
		/// Delete the data of the specified index.
		/// </summary>
		/// <param name="nIndex">Index of data to be deleted.</param>
		/// <returns>False on error, true is normal.</returns>
		public bool RemoveAt(int nIndex)
		{
			// Only the upper bound is checked here, so callers must pass a non-negative index.
			if (m_RegistArray.Count > nIndex) {
				m_RegistArray.RemoveAt(nIndex);
			} else {
				return (false);
			}

			return (true);
		}

		/// <summary>
		/// Deletes the data of the specified character.
		/// </summary>
		/// <param name="strData">Data to be deleted.</param>
		public void Remove(string strData)
		{
			// Removes only the first equal entry and does nothing when there is no match.
			m_RegistArray.Remove(strData);
		}
		/// <summary>
		/// Gets a data of the specified index.
		/// </summary>
		/// <param name="nIndex">Index of data to get.</param>
		/// <returns>Acquired string.</returns>
		public string GetData(int nIndex)
		{
			string strData = "";

			// An index past the end yields an empty string instead of an exception. A stored entry
			// that is not a string makes the cast throw.
			if (m_RegistArray.Count > nIndex) {
				strData = (string)m_RegistArray[nIndex];
			}

			return (strData);
		}

		/// <summary>
		/// Sets data of specified index.
		/// </summary>
		/// <param name="strData">Data to be registered.</param>
		/// <param name="nIndex">Index of location to set.</param>
		public void SetData(string strData, int nIndex)
		{
			if (m_RegistArray.Count > nIndex) {
				m_RegistArray[nIndex] = strData;
			}
		}

		/// <summary>
		/// Loads data from file.
		/// </summary>
		/// <returns>False on error, true is normal.</returns>
		public bool LoadData()
		{
			if (true == File.Exists(m_strFilePath)) {
				// The loaded list replaces the current one entirely, and any read or
				// deserialization exception reaches the caller.
				m_RegistArray = LoadFile(m_strFilePath);
			} else {
				// When the file is missing, the in-memory list is left unchanged.
				return (false);
			}

			return (true);
		}

		/// <summary>
		/// Save data to file.
		/// </summary>
		/// <returns>True.</returns>
		public bool SaveData()
		{
			SaveFile(m_RegistArray, m_strFilePath);

			return (true);
		}

		/// <summary>
		/// Save operation content to specified file.
		/// </summary>
		/// <param name="ar">Contents for storage.</param>
		/// <param name="filename">Path to the file to be stored.</param>
		private void SaveFile(ArrayList ar, string filename)
		{
			var f = new BinaryFormatter();
			// FileMode.Create truncates an existing file, so the saved file holds exactly the
			// current list.
			var fs = new FileStream(filename, FileMode.Create);
			f.Serialize(fs, ar);
			fs.Close();
		}

		/// <summary>
		/// Gets the operation contents of the specified file.
		/// </summary>
		/// <param name="filename">Path to the file.</param>
		/// <returns>Contents that was took out.</returns>
		private ArrayList LoadFile(string filename)
		{
			ArrayList tempList;
			var f = new BinaryFormatter();
			f.Binder = new RegistListBinder();
			var fs = new FileStream(filename, FileMode.Open);
			tempList = (ArrayList)f.Deserialize(fs);
			fs.Close();
			return tempList;
		}
	}

	/// <summary>
	/// These are two parallel lists: entry i in list 0 pairs with entry i in list 1. Every mutator
	/// here changes both lists together to keep the pairs aligned.
	/// </summary>
	public struct REGIST_LIST_2
	{
		public ArrayList[] m_RegistArray;
		public string[] m_strFilePath;
		/// <summary>
		/// Initialize.
		/// </summary>
		public void Init()
		{
			m_RegistArray = new ArrayList[2];
			m_strFilePath = new string[2];
			for (int i = 0; i < 2; i++) {
				m_RegistArray[i] = new ArrayList();
			}
		}

		/// <summary>
		/// Set the paths for the data files.
		/// </summary>
		/// <param name="strPath0">Full path to the first data file.</param>
		/// <param name="strPath1">Full path to the second data file.</param>
		public void SetFilePath(string strPath0, string strPath1)
		{
			m_strFilePath[0] = strPath0;
			m_strFilePath[1] = strPath1;
		}

		/// <summary>
		/// Gets the number of registration.
		/// </summary>
		/// <returns>Number of registration.</returns>
		public int GetRegistNum()
		{
			int nNum0 = 0;
			int nNum1 = 0;
			try {
				// Before Init the arrays are null, and the count reads as 0.
				nNum0 = m_RegistArray[0].Count;
				nNum1 = m_RegistArray[1].Count;
			} catch (System.NullReferenceException) {
				nNum0 = 0;
				nNum1 = 0;
			}
			// When the two lists differ in length, the count reads as 0, so Search, Remove and
			// AddRegist treat the pair as empty.
			if (nNum0 != nNum1) {
				nNum0 = 0;
			}
			return (nNum0);
		}

		/// <summary>
		/// Registers a list.
		/// </summary>
		/// <param name="strData0">Data to be registered.</param>
		/// <param name="strData1">Data to be registered.</param>
		/// <returns>False on error, true is normal.</returns>
		public bool AddRegist(string strData0, string strData1)
		{
			if (true == string.IsNullOrEmpty(strData0)) {
				return (false);
			}
			if (true == string.IsNullOrEmpty(strData1)) {
				return (false);
			}

			// A key already in list 0 keeps its position and only its paired value in list 1 is
			// replaced; a new key appends to both lists. Example: adding ("A","2") over ("A","1")
			// leaves one pair ("A","2").
			if (GetRegistNum() > 0 && m_RegistArray[0].Contains(strData0) == true) {
				int nIndex = -1;
				nIndex = Search(0, strData0);
				if (nIndex >= 0) {
					m_RegistArray[1][nIndex] = strData1;
				} else {
					return (false);
				}
			} else {
				// Add data.
				m_RegistArray[0].Add(strData0);
				m_RegistArray[1].Add(strData1);
			}

			return (true);
		}

		/// <summary>
		/// Delete the data of the specified index.
		/// </summary>
		/// <param name="nIndex">Index of data to be deleted.</param>
		/// <returns>False on error, true is normal.</returns>
		public bool RemoveAt(int nIndex)
		{
			// Both lists must contain the index, and it is removed from both so later pairs stay
			// aligned.
			if (m_RegistArray[0].Count > nIndex && m_RegistArray[1].Count > nIndex) {
				m_RegistArray[0].RemoveAt(nIndex);
				m_RegistArray[1].RemoveAt(nIndex);
			} else {
				return (false);
			}

			return (true);
		}

		/// <summary>
		/// Deletes the data of the specified character.
		/// </summary>
		/// <param name="nRow">Row of list.</param>
		/// <param name="strData">Data to be deleted.</param>
		public void Remove(int nRow, string strData)
		{
			int nIndex = -1;
			nIndex = Search(nRow, strData);
			if (nIndex >= 0) {
				RemoveAt(nIndex);
			}
		}

		/// <summary>
		/// Returns the first exact match in list nRow, which must be 0 or 1, or -1 when nothing
		/// matches or the lists differ in length.
		/// </summary>
		public int Search(int nRow, string strData)
		{
			int nSearch = -1;
			int nNum = GetRegistNum();
			if (nNum > 0) {
				for (int i = 0; i < nNum; i++) {
					string strSearch = (string)m_RegistArray[nRow][i];
					if (strSearch == strData) {
						nSearch = i;
						break;
					}
				}
			}
			return (nSearch);
		}

		/// <summary>
		/// Gets a data of the specified index.
		/// </summary>
		/// <param name="nRow">Row of list.</param>
		/// <param name="nIndex">Index of data to get.</param>
		/// <returns>Acquired string.</returns>
		public string GetData(int nRow, int nIndex)
		{
			string strData = "";

			// nRow is not checked and must be 0 or 1.
			if (m_RegistArray[nRow].Count > nIndex) {
				strData = (string)m_RegistArray[nRow][nIndex];
			}

			return (strData);
		}

		/// <summary>
		/// Sets data of specified index.
		/// </summary>
		/// <param name="nRow">Row of list.</param>
		/// <param name="strData">Data to be registered.</param>
		/// <param name="nIndex">Index of location to set.</param>
		public void SetData(int nRow, string strData, int nIndex)
		{
			if (m_RegistArray[nRow].Count > nIndex) {
				m_RegistArray[nRow][nIndex] = strData;
			}
		}

		/// <summary>
		/// Loads data from file.
		/// </summary>
		/// <returns>False on error, true is normal.</returns>
		public bool LoadData()
		{
			bool sts = true;
			if (true == File.Exists(m_strFilePath[0])) {
				// List 0 is replaced before file 1 is checked. If only file 0 exists, the lists
				// can end up different in length and the count then reads 0.
				m_RegistArray[0] = LoadFile(m_strFilePath[0]);
				if (true == File.Exists(m_strFilePath[1])) {
					m_RegistArray[1] = LoadFile(m_strFilePath[1]);
				} else {
					sts = false;
				}
			} else {
				sts = false;
			}
			return (sts);
		}

		/// <summary>
		/// Save data to file.
		/// </summary>
		/// <returns>True.</returns>
		public bool SaveData()
		{
			// Both paths must be set, and each list overwrites its own file.
			for (int i = 0; i < 2; i++) {
				SaveFile(m_RegistArray[i], m_strFilePath[i]);
			}

			return (true);
		}

		/// <summary>
		/// Save operation content to specified file.
		/// </summary>
		/// <param name="ar">Contents for storage.</param>
		/// <param name="filename">Path to the file to be stored.</param>
		private void SaveFile(ArrayList ar, string filename)
		{
			var f = new BinaryFormatter();
			var fs = new FileStream(filename, FileMode.Create);
			f.Serialize(fs, ar);
			fs.Close();
		}

		/// <summary>
		/// Gets the operation contents of the specified file.
		/// </summary>
		/// <param name="filename">Path to the file.</param>
		/// <returns>Contents that was took out.</returns>
		private ArrayList LoadFile(string filename)
		{
			ArrayList tempList;
			var f = new BinaryFormatter();
			f.Binder = new RegistListBinder();
			var fs = new FileStream(filename, FileMode.Open);
			tempList = (ArrayList)f.Deserialize(fs);
			fs.Close();
			return tempList;
		}
	}
}
