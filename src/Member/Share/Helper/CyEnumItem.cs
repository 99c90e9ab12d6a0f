/*
 * Pairs an integer index with a display name, as built by the enum description helper.
 */
using System;
using System.Web;
namespace Member.Share.Helper
{
    public class CyEnumItem
	{
		public int Index { get; set; }
		public string Name { get; set; }
	}
}
