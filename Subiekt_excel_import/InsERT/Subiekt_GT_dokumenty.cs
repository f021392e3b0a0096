/*
 * Declares a COM interop view of a document object. Wyswietl, Zapisz and Zamknij are dispatched by
 * fixed DispIds, and Pozycje returns an IWcPozycje interface. NumerPelny and DataWystawienia pass
 * through as variants, and DataWystawienia can also be written.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InsERT
{
    [ComImport]
    [Guid("0A5AAC69-C5F3-412C-A924-FAC9F4F3923E")]
    [TypeIdentifier]
    [DefaultMember("Identyfikator")]
    public interface IWcDokument : _Obiekt
    {
        [DispId(0)]
        object Identyfikator
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// bTylkoPokaz is optional and defaults to false when the caller omits it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61439)]
        void Wyswietl([In] bool bTylkoPokaz = false);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61438)]
        void Zapisz();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61435)]
        void Zamknij();

        [DispId(101)]
        IWcPozycje Pozycje
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(101)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(104)]
        object NumerPelny
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(104)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// The setter marshals the assigned object into a VARIANT, so it takes a boxed value rather
        /// than a typed DateTime.
        /// </summary>
        [DispId(109)]
        object DataWystawienia
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(109)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(109)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }
}
