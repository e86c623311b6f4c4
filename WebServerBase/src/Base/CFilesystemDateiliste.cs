/*
 * Holds a list of file handles and finds one by name through a binary search over a lazily sorted
 * view. The sort uses CDateinameComperator, which compares names case-insensitively after
 * GetFilenameWithoutExtension. Find builds a placeholder IFile carrying only the search name.
 * Setting m_Dateien drops the sorted view so it is rebuilt on next use.
 */
using System;
using System.Collections.Generic;
using Acr.IO;
using ObbeNex.Base;

namespace WebServerBase.Base
{
	public class CFilesystemDateiliste
	{
		public List<IFile> _DateienSortiertNachDateiname;
		
		public List<IFile> _Dateien;

		/// <summary>
		/// The sorted view is the same list instance as _Dateien, not a copy, so the first access
		/// also reorders m_Dateien in place.
		/// </summary>
		public List<IFile> m_DateienSortiertNachDateiname { get {			
			if(_DateienSortiertNachDateiname == null)
				{
				_DateienSortiertNachDateiname = _Dateien;
				_DateienSortiertNachDateiname?.Sort(new CDateinameComperator());
				}
			return _DateienSortiertNachDateiname;
			}
		}		

		public List<IFile> m_Dateien { 
			get {
				return _Dateien;
			}
			// Replacing the list clears the sorted view. Assigning _Dateien directly skips this
			// reset.
			set {
				_Dateien = value;
				_DateienSortiertNachDateiname = null;
			}
		}

		public CFilesystemDateiliste(IEnumerable<IFile> files)
		{
			m_Dateien = new List<IFile>();
			m_Dateien.AddRange(files);
		}

		/// <summary>
		/// The search key passes through the same extension-stripping comparison as the stored
		/// names. A negative BinarySearch result means no match and gives null. With several equal
		/// names, any one of them may be returned.
		/// </summary>
		public IFile Find(string FName)
		{
			int iPos = m_DateienSortiertNachDateiname.BinarySearch(new CTempIFileForSearch(FName), new CDateinameComperator());
			if(iPos < 0)
			{
				return null;
			}
			try
			{
				return m_DateienSortiertNachDateiname[iPos];
			}
			catch(Exception)
			{
				
			}
			return null;
		}

		public class CDateinameComperator : IComparer<IFile>
		{
			public int Compare(IFile lhs, IFile rhs)
			{
				string FName1 = GetFName(lhs);
				string FName2 = GetFName(rhs);
				return ObbeNex.Base.CCompare.CompareNoCase(FName1, FName2);
			}

			private string GetFName(IFile item)
			{
				return CFileHelper.GetFilenameWithoutExtension(item.Name);
			}
		}
		
		/// <summary>
		/// Implements only Name, which is all the comparator reads. Every other member throws, so
		/// instances must never leave Find.
		/// </summary>
		private class CTempIFileForSearch : IFile
		{
			private string m_FName;

			public CTempIFileForSearch(string _FName)
			{
				m_FName = _FName;
			}

			public string Name { 
				get {
					return m_FName;
				}
			}

			public string FullName => throw new NotImplementedException();

			public string Extension => throw new NotImplementedException();

			public long Length => throw new NotImplementedException();

			public bool Exists => throw new NotImplementedException();

			public string MimeType => throw new NotImplementedException();

			public IDirectory Directory => throw new NotImplementedException();

			public DateTime LastAccessTime => throw new NotImplementedException();

			public DateTime LastWriteTime => throw new NotImplementedException();

			public DateTime CreationTime => throw new NotImplementedException();

			public IFile CopyTo(string path)
			{
				throw new NotImplementedException();
			}

			public System.Threading.Tasks.Task<IFile> CopyToAsync(string path, bool overwrite = false, Action<FileCopyProgress> onProgress = null, System.Threading.CancellationToken cancelToken = default(System.Threading.CancellationToken))
			{
				throw new NotImplementedException();
			}

			public System.IO.Stream Create()
			{
				throw new NotImplementedException();
			}

			public void Delete()
			{
				throw new NotImplementedException();
			}

			public void MoveTo(string path)
			{
				throw new NotImplementedException();
			}

			public System.IO.Stream Open(FileMode mode)
			{
				throw new NotImplementedException();
			}

			public System.IO.Stream Open(FileMode mode, FileAccess access)
			{
				throw new NotImplementedException();
			}

			public System.IO.Stream Open(FileMode mode, FileAccess access, FileShare share)
			{
				throw new NotImplementedException();
			}

			public System.IO.Stream OpenRead()
			{
				throw new NotImplementedException();
			}

			public System.IO.StreamReader OpenText()
			{
				throw new NotImplementedException();
			}

			public System.IO.Stream OpenWrite()
			{
				throw new NotImplementedException();
			}
		}
	}
}
