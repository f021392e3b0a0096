/*
 * Declares local COM interop views of the host application's automation objects. DanePodmiotu
 * offers read-only Identyfikator, NIP and Nazwa, and Aplikacja offers Baza as its default member.
 * Two enums carry AutentykacjaEnum and FormaDokumentuEnum codes. Every getter is an extern call
 * dispatched by its DispId, with strings returned as BSTR and other values as COM interfaces or
 * variants.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InsERT
{
    [ComImport]
    [DefaultMember("Identyfikator")]
    [Guid("BA01B97F-46CE-4927-B5C9-7F27D698132E")]
    [TypeIdentifier]
    public interface DanePodmiotu : _Obiekt
    {
        /// <summary>
        /// Returned as a VARIANT, so callers get a boxed value whose runtime type is set by the COM
        /// server.
        /// </summary>
        [DispId(0)]
        object Identyfikator
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(3)]
        string NIP
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(4)]
        string Nazwa
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }

    [ComImport]
    [DefaultMember("Baza")]
    [Guid("F86219C4-E1C0-47A7-BC55-3C0D03761F3D")]
    [TypeIdentifier]
    public interface Aplikacja : _GTA
    {
        [DispId(0)]
        Baza Baza
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// These values travel over COM as plain integers, so they must equal the type library's
    /// constants.
    /// </summary>
    [TypeIdentifier("F1E91071-83CC-4766-90BA-E038B005ACE5", "InsERT.AutentykacjaEnum")]
    public enum AutentykacjaEnum
    {
        gtaAutentykacjaMieszana = 0,
        gtaAutentykacjaWindows = 1
    }

    [TypeIdentifier("F1E91071-83CC-4766-90BA-E038B005ACE5", "InsERT.FormaDokumentuEnum")]
    public enum FormaDokumentuEnum
    {
        gtaFormaDokumentuFakturaTradycyjna = 0,
        gtaFormaDokumentuFakturaKSeF = 1,
        gtaFormaDokumentuFakturaKSeFAwaryjna = 2,
        gtaFormaDokumentuFakturaKSeFOffline = 3
    }

}
