/*
 * Declares a private nested enum with six kinds of item data.
 */
using System;
using System.Web.Script.Serialization;

namespace SyvaNia
{
	public partial class cKanBanOutlook
	{
		private enum ItemDataType
		{
			String,
			Integer,
			Double,
			DateTime,
			Person,
			Percentage
		}
	}
}
