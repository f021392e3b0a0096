/*
 * Downloads a promotion page over HTTP and turns it into an HTML string ready to show in a browser
 * control. PobierzDokument calls PobierzHtml, which sends a GET without following redirects. It
 * accepts only status 200 with a text/html media type, reads the body through CzytajZLimitem under
 * a size and time cap, and decodes it with the charset from the response header. PrzygotujDokument
 * then adds a document-mode meta tag to the head and, when the page has no base tag, one pointing
 * at the source address so relative links resolve.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.Net.Mime;
using System.Text;
using System.Text.RegularExpressions;

namespace Subiekt_excel_import
{
	// Pobiera stronę promocji przez WebRequest i przygotowuje ją do wyświetlenia w przeglądarce.
	internal static class PromoPobieracz
	{
		/// <summary>
		/// The same 10-second limit bounds connecting, each single read and the whole body loop in
		/// CzytajZLimitem.
		/// </summary>
		private const int LimitCzasuMs = 10000;
		/// <summary>
		/// 512 KiB, i.e. 524288 bytes.
		/// </summary>
		private const int MaksRozmiarBajtow = 512 * 1024;
		private const int RozmiarBufora = 8 * 1024;
		private const string TypHtml = "text/html";
		private const char ZnakBom = '\uFEFF';

		private const string TrybDokumentu = "<meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\" />";

		private static readonly Regex ZnacznikHead = new Regex(@"<head(\s[^>]*)?>", RegexOptions.IgnoreCase);
		private static readonly Regex ZnacznikBase = new Regex(@"<base\s", RegexOptions.IgnoreCase);

		public static string PobierzDokument(string adres)
		{
			return PrzygotujDokument(PobierzHtml(adres), adres);
		}

		private static string PobierzHtml(string adres)
		{
			// Przekierowania nie są wykonywane.
			HttpWebRequest zapytanie = (HttpWebRequest)WebRequest.Create(adres);
			zapytanie.Method = "GET";
			zapytanie.Timeout = LimitCzasuMs;
			zapytanie.ReadWriteTimeout = LimitCzasuMs;
			zapytanie.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
			zapytanie.AllowAutoRedirect = false;

			using (HttpWebResponse odpowiedz = (HttpWebResponse)zapytanie.GetResponse())
			{
				// With redirects off, a returned 3xx such as 302 is rejected here like any other
				// status that is not 200.
				if (odpowiedz.StatusCode != HttpStatusCode.OK)
				{
					throw new InvalidDataException("Serwer promocji odpowiedział kodem " + ((int)odpowiedz.StatusCode) + ".");
				}

				// A missing or malformed Content-Type header makes this constructor throw, so the
				// body is never read.
				ContentType typ = new ContentType(odpowiedz.ContentType);

				if (String.Equals(typ.MediaType, TypHtml, StringComparison.OrdinalIgnoreCase) == false)
				{
					throw new InvalidDataException("Serwer promocji zwrócił treść typu \"" + typ.MediaType + "\" zamiast strony HTML.");
				}

				using (Stream wejscie = odpowiedz.GetResponseStream())
				{
					byte[] bajty = CzytajZLimitem(wejscie);

					if (bajty.Length == 0)
					{
						throw new InvalidDataException("Serwer promocji zwrócił pustą stronę.");
					}

					Encoding kodowanie = UstalKodowanie(typ.CharSet);
					// GetString keeps a leading byte order mark as U+FEFF, so it is trimmed to
					// keep it from preceding the markup.
					return kodowanie.GetString(bajty).TrimStart(ZnakBom);
				}
			}
		}

		private static byte[] CzytajZLimitem(Stream strumien)
		{
			Stopwatch zegar = Stopwatch.StartNew();
			byte[] bufor = new byte[RozmiarBufora];

			using (MemoryStream wynik = new MemoryStream())
			{
				int odczytano;

				while ((odczytano = strumien.Read(bufor, 0, bufor.Length)) > 0)
				{
					wynik.Write(bufor, 0, odczytano);

					// Checked after each write, so up to one 8 KiB buffer past the limit is held
					// before failing; exactly 524288 bytes still passes.
					if (wynik.Length > MaksRozmiarBajtow)
					{
						throw new InvalidDataException("Strona promocji przekracza " + MaksRozmiarBajtow + " bajtów.");
					}

					// Time is only checked between reads; a single blocking read is bounded by
					// ReadWriteTimeout instead.
					if (zegar.ElapsedMilliseconds > LimitCzasuMs)
					{
						throw new TimeoutException("Pobieranie strony promocji trwało dłużej niż " + LimitCzasuMs + " ms.");
					}
				}

				return wynik.ToArray();
			}
		}

		private static Encoding UstalKodowanie(string nazwa)
		{
			// A header without a charset parameter is decoded as UTF-8.
			if (String.IsNullOrWhiteSpace(nazwa))
			{
				return Encoding.UTF8;
			}

			try
			{
				// Quotes and spaces are trimmed so a quoted charset value still resolves; unknown
				// names throw ArgumentException and fall back to UTF-8.
				return Encoding.GetEncoding(nazwa.Trim('\"', ' '));
			}
			catch (ArgumentException)
			{
				return Encoding.UTF8;
			}
		}

		private static string PrzygotujDokument(string html, string adres)
		{
			string wstawka = TrybDokumentu;

			// A page's own base tag is kept, and none is added.
			if (ZnacznikBase.IsMatch(html) == false)
			{
				wstawka += "<base href=\"" + WebUtility.HtmlEncode(new Uri(adres).GetLeftPart(UriPartial.Path)) + "\" />";
			}

			Match zrodlo = ZnacznikHead.Match(html);

			if (zrodlo.Success)
			{
				// Inserted just after the opening head tag so the meta tag comes before other head
				// content; without a head tag the insert is prepended.
				return html.Insert(zrodlo.Index + zrodlo.Length, wstawka);
			}

			return wstawka + html;
		}
	}
}
