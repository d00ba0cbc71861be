/*
 * Keeps an ordered list of distinct strings built from comma-separated text or from 64-bit
 * integers, and joins it back with commas. Empty entries and duplicates are dropped on add, so
 * "a,,b,a" gives "a,b".
 */
using System;
using System.Collections.Generic;
namespace lbxutl32.Db {
	public class CStringSplt : IDisposable {
		public static readonly char[] ch = new char[] { ',' };
		private List<String> L;
		/// <summary>
		/// Since Add never stores a duplicate, removing one occurrence of each listed item takes it
		/// out entirely.
		/// </summary>
		public void Remove(String z) {
			if ( String.IsNullOrEmpty(z) ) return;
			var E=z.Split(ch, StringSplitOptions.RemoveEmptyEntries).GetEnumerator();
			while ( E.MoveNext() ) L.Remove(Convert.ToString(E.Current));
		}
		public void Add(String z) {
			if ( String.IsNullOrEmpty(z) ) return;
			var E=z.Split(ch, StringSplitOptions.RemoveEmptyEntries).GetEnumerator();
			while ( E.MoveNext() ) {
				var s=Convert.ToString(E.Current);
				if ( !String.IsNullOrEmpty(s) && !L.Contains(s) ) L.Add(s);
			} 
		}
		/// <summary>
		/// Numbers are stored as decimal text, so 5 added here and "5" added as text share one
		/// entry.
		/// </summary>
		public void Add(List<Int64> e) {
			var E = e.GetEnumerator();
			while ( E.MoveNext() ) {
				var s=E.Current.ToString();
				if ( !L.Contains(s) ) L.Add(s);
			} 
		}
		public CStringSplt() {
			L=new List<String>();
		}
		public CStringSplt(String z) : this() {
			Add(z);
		}
		public CStringSplt(List<Int64> e) : this() {
			Add(e);
		}
		public override String ToString() {
			String R = String.Empty;
			var E = L.GetEnumerator();
			while ( E.MoveNext() ) {
				R+=(R.Length>0 ? "," : String.Empty);
				R+=(E.Current);
			}
			return R;
		}
		private bool disposed = false;
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing) {
			if ( !disposed ) {
				if ( disposing ) {
				}
				// Cleanup
				L.Clear();
				disposed = true;
			}
		}
	}
}
