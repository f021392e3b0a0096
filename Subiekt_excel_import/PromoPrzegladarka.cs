/*
 * A WebBrowser control whose site also answers IDispatch queries with a minimal ambient-property
 * implementation. CreateWebBrowserSiteBase installs Gospodarz. When the HTML engine asks the site
 * for IDispatch, GetInterface returns a COM pointer for IWlasciwosciOtoczenia. Its Invoke supplies
 * the fixed OgraniczeniaPobierania value for WlasciwoscOgraniczen and reports every other property
 * as missing.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Subiekt_excel_import
{
	// Przeglądarka podająca silnikowi HTML ograniczenia pobierania przez właściwość otoczenia.
	internal class PromoPrzegladarka : WebBrowser
	{
		/// <summary>
		/// Passed to the engine unchanged as a 32-bit integer variant.
		/// </summary>
		private const int OgraniczeniaPobierania = 0x60009790;

		private const int WlasciwoscOgraniczen = -5512;
		private const string IdentyfikatorIDispatch = "00020400-0000-0000-C000-000000000046";
		private const int WynikOk = 0;
		/// <summary>
		/// Standard COM result codes returned by the dispatch methods below.
		/// </summary>
		private const int BrakImplementacji = unchecked((int)0x80004001);
		private const int BrakWlasciwosci = unchecked((int)0x80020003);
		private const int NieznanaNazwa = unchecked((int)0x80020006);

		protected override WebBrowserSiteBase CreateWebBrowserSiteBase()
		{
			return new Gospodarz(this);
		}

		protected class Gospodarz : WebBrowserSite, IWlasciwosciOtoczenia, ICustomQueryInterface
		{
			private static readonly Guid idIDispatch = new Guid(IdentyfikatorIDispatch);

			public Gospodarz(WebBrowser przegladarka)
				: base(przegladarka)
			{
			}

			CustomQueryInterfaceResult ICustomQueryInterface.GetInterface(ref Guid iid, out IntPtr ppv)
			{
				ppv = IntPtr.Zero;

				// Any other interface query falls through to the default WebBrowserSite handling.
				if (iid != idIDispatch)
				{
					return CustomQueryInterfaceResult.NotHandled;
				}

				// Ignore mode keeps GetComInterfaceForObject from calling back into this method,
				// which would otherwise recurse on the same IID.
				ppv = Marshal.GetComInterfaceForObject(this, typeof(IWlasciwosciOtoczenia), CustomQueryInterfaceMode.Ignore);
				return CustomQueryInterfaceResult.Handled;
			}

			int IWlasciwosciOtoczenia.GetTypeInfoCount(out int liczba)
			{
				// Reporting zero type infos means callers can only reach properties by dispatch ID
				// through Invoke.
				liczba = 0;
				return WynikOk;
			}

			int IWlasciwosciOtoczenia.GetTypeInfo(int indeks, int jezyk, out IntPtr opisTypu)
			{
				opisTypu = IntPtr.Zero;
				return BrakImplementacji;
			}

			int IWlasciwosciOtoczenia.GetIDsOfNames(ref Guid interfejs, IntPtr nazwy, int liczbaNazw, int jezyk, IntPtr identyfikatory)
			{
				// Names are never resolved, so the property is reachable only by its fixed
				// dispatch ID.
				return NieznanaNazwa;
			}

			int IWlasciwosciOtoczenia.Invoke(int wlasciwosc, ref Guid interfejs, int jezyk, short rodzajWywolania, IntPtr argumenty, IntPtr wynik, IntPtr opisBledu, IntPtr bladArgumentu)
			{
				// Any other ID, or no result slot, is answered as a missing property.
				if (wlasciwosc != WlasciwoscOgraniczen || wynik == IntPtr.Zero)
				{
					return BrakWlasciwosci;
				}

				// Writes the value into the VARIANT the caller provided.
				Marshal.GetNativeVariantForObject<int>(OgraniczeniaPobierania, wynik);
				return WynikOk;
			}
		}

		/// <summary>
		/// Carries IDispatch's IID but derives from IUnknown, so the four methods fill IDispatch's
		/// vtable slots right after IUnknown's, returning HRESULTs directly through PreserveSig.
		/// </summary>
		[ComImport]
		[Guid(IdentyfikatorIDispatch)]
		[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		private interface IWlasciwosciOtoczenia
		{
			[PreserveSig]
			int GetTypeInfoCount(out int liczba);

			[PreserveSig]
			int GetTypeInfo(int indeks, int jezyk, out IntPtr opisTypu);

			[PreserveSig]
			int GetIDsOfNames(ref Guid interfejs, IntPtr nazwy, int liczbaNazw, int jezyk, IntPtr identyfikatory);

			[PreserveSig]
			int Invoke(int wlasciwosc, ref Guid interfejs, int jezyk, short rodzajWywolania, IntPtr argumenty, IntPtr wynik, IntPtr opisBledu, IntPtr bladArgumentu);
		}
	}
}
