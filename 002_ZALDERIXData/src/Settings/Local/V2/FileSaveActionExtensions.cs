using System;
using DomainFileSaveAction = ZALDERIX.Domain.Models.Settings.FileSaveAction;

namespace ZALDERIX.Data.Settings.Local.V2;

public static class FileSaveActionExtensions
{
	/// <summary>
	/// Converts this Data model to its Domain equivalent.
	/// </summary>
	/// <param name="fileSaveAction"></param>
	/// <returns></returns>
	public static DomainFileSaveAction ToDomain(this FileSaveAction fileSaveAction)
	{
		switch (fileSaveAction)
		{
			case FileSaveAction.OpenFile:
				return DomainFileSaveAction.OpenFile;
			case FileSaveAction.OpenFolder:
				return DomainFileSaveAction.OpenFolder;
			case FileSaveAction.Nothing:
				return DomainFileSaveAction.Nothing;
			default:
				throw new NotImplementedException();
		}
	}

	/// <summary>
	/// Converts a Domain model to its Data equivalent.
	/// </summary>
	/// <param name="fileSaveAction"></param>
	/// <returns></returns>
	public static FileSaveAction FromDomain(this DomainFileSaveAction fileSaveAction)
	{
		switch (fileSaveAction)
		{
			case DomainFileSaveAction.OpenFile:
				return FileSaveAction.OpenFile;
			case DomainFileSaveAction.OpenFolder:
				return FileSaveAction.OpenFolder;
			case DomainFileSaveAction.Nothing:
				return FileSaveAction.Nothing;
			default:
				throw new NotImplementedException();
		}
	}
}
