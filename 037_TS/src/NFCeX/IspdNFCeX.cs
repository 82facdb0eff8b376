/*
 * Declares a COM interface with a fixed GUID that managed code uses to drive an external COM
 * component. Every property accessor and method is marked InternalCall, so none has a managed body
 * and each call is forwarded to the COM object behind the runtime callable wrapper. Strings travel
 * as BSTRs in both directions. The enums AmbienteKindNFCe and LayoutConv go across as their
 * integer values. Most members are settings held by the COM object, and the rest are operations
 * that take strings and return strings or nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NFCeX
{
    /// <summary>
    /// ComImport makes the runtime treat this GUID as the interface ID. Casting a COM object to
    /// this interface performs a QueryInterface with it, so if the object does not report this ID
    /// the cast throws InvalidCastException.
    /// </summary>
    [ComImport, Guid("3BA956BC-8031-4C17-BCC4-81F186B2E255")]
    public interface IspdNFCeX
    {
        /// <summary>
        /// Late-bound callers reach each member by these dispatch IDs rather than by name. The
        /// numbers have gaps and are not in source order (263 appears after 283, 293 after 320), so
        /// renumbering or reusing one changes which member an existing client calls.
        /// </summary>
        [DispId(202)]
        string UF { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }

        [DispId(203)]
        string Versao { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }

        [DispId(206)]
        string DiretorioTemplates { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }

        [DispId(208)]
        string CNPJ { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }

        [DispId(209)]
        string ArquivoServidoresHom { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }

        [DispId(210)]
        string ArquivoServidoresProd { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }

        [DispId(211)]
        string DiretorioLog { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }

        /// <summary>
        /// The enum goes over as its underlying int. AmbienteKindNFCe defines only 1 and 2, but
        /// nothing in this declaration checks the range, so any int cast to the enum is passed
        /// through unchanged.
        /// </summary>
        [DispId(212)]
        AmbienteKindNFCe Ambiente { [MethodImpl(MethodImplOptions.InternalCall)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In]set; }

        [DispId(214)]
        string DiretorioEsquemas { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }

        [DispId(221)]
        string DiretorioXmlDestinatario { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }

        [DispId(223)]
        string DiretorioLogErro { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }

        /// <summary>
        /// For COM interop interfaces, a bool is marshaled by default as a VARIANT_BOOL, so true
        /// and false become the two-byte values COM uses rather than a one-byte C# bool.
        /// </summary>
        [DispId(237)]
        bool AnexarDAMFCEPDF { [MethodImpl(MethodImplOptions.InternalCall)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In]set; }

        [DispId(239)]
        string ModeloDanfce { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }

        [DispId(241)]
        string LogotipoEmitente { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }

        [DispId(242)]
        int QtdeCopias { [MethodImpl(MethodImplOptions.InternalCall)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In]set; }

        [DispId(247)]
        bool ExibirDetalhamento { [MethodImpl(MethodImplOptions.InternalCall)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In]set; }

        [DispId(248)]
        string TokenNFCe { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }

        [DispId(249)]
        string IdTokenNFCe { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }

        /// <summary>
        /// PreserveSig is not set, so the HRESULT stays hidden. A failing HRESULT from the COM side
        /// is raised as an exception (typically COMException), and for void members like this one
        /// that exception is the only sign of failure.
        /// </summary>
        [DispId(253), MethodImpl(MethodImplOptions.InternalCall)]
        void SaveConfig([In, MarshalAs(UnmanagedType.BStr)]string aConfigFile);

        /// <summary>
        /// The runtime turns the returned BSTR into a managed string and then frees the BSTR, so
        /// the caller owns only the managed copy. A null BSTR comes back as null.
        /// </summary>
        [DispId(256), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string AssinarNota([In, MarshalAs(UnmanagedType.BStr)]string aXML);

        /// <summary>
        /// aLayoutConv is sent as the LayoutConv integer, 0 through 3 in declaration order.
        /// aVersaoEsquema is passed through as text, with no validation here.
        /// </summary>
        [DispId(257), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ConverterLoteParaXml([In, MarshalAs(UnmanagedType.BStr)]string ArquivoLoteTxt, [In]LayoutConv aLayoutConv, [In, MarshalAs(UnmanagedType.BStr)]string aVersaoEsquema);

        [DispId(258), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string StatusDoServico();

        /// <summary>
        /// DefaultParameterValue only records a default in metadata. Without an Optional attribute,
        /// C# callers must still pass aIdLote. The recorded text is the three characters '1'
        /// including the single quotes, not the single character 1.
        /// </summary>
        [DispId(259), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CancelarNF([In, MarshalAs(UnmanagedType.BStr)]string aNotaID, [In, MarshalAs(UnmanagedType.BStr)]string aNumProtocolo, [In, MarshalAs(UnmanagedType.BStr)]string aJustificativa, [In, MarshalAs(UnmanagedType.BStr)]string aDataHoraEvento, [In]int aSequenciaEvento, [In, MarshalAs(UnmanagedType.BStr)]string aFusoHorario, [DefaultParameterValue("'1'"), In, MarshalAs(UnmanagedType.BStr)]string aIdLote);

        [DispId(260), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ConsultarNF([In, MarshalAs(UnmanagedType.BStr)]string aNotaID);

        /// <summary>
        /// All eight arguments are BSTRs, so turning values such as years or ranges into text is
        /// left to the caller. No conversion or length check happens on the managed side.
        /// </summary>
        [DispId(261), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string InutilizarNF([In, MarshalAs(UnmanagedType.BStr)]string aNotaID, [In, MarshalAs(UnmanagedType.BStr)]string aAno, [In, MarshalAs(UnmanagedType.BStr)]string aCNPJ, [In, MarshalAs(UnmanagedType.BStr)]string aModelo, [In, MarshalAs(UnmanagedType.BStr)]string aSerie, [In, MarshalAs(UnmanagedType.BStr)]string aNFIni, [In, MarshalAs(UnmanagedType.BStr)]string aNFFin, [In, MarshalAs(UnmanagedType.BStr)]string aJustificativa);

        [DispId(264), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ConsultarRecibo([In, MarshalAs(UnmanagedType.BStr)]string aNumRecibo);

        [DispId(267), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GerarXMLEnvioDestinatario([In, MarshalAs(UnmanagedType.BStr)]string aIdNFCe, [In, MarshalAs(UnmanagedType.BStr)]string aLogEnvLote, [In, MarshalAs(UnmanagedType.BStr)]string aLogConsReciboOuChave, [DefaultParameterValue("''"), In, MarshalAs(UnmanagedType.BStr)]string aSalvarComo);

        /// <summary>
        /// This call returns nothing and has no out parameters, so a caller sees its outcome only
        /// as a returned normally or as an exception from a failing HRESULT.
        /// </summary>
        [DispId(268), MethodImpl(MethodImplOptions.InternalCall)]
        void EnviarNotaDestinatario([In, MarshalAs(UnmanagedType.BStr)]string aIdNFCe, [In, MarshalAs(UnmanagedType.BStr)]string aLogEnvio, [In, MarshalAs(UnmanagedType.BStr)]string aLogRecibo);

        [DispId(275), MethodImpl(MethodImplOptions.InternalCall)]
        void VisualizarDanfce([In, MarshalAs(UnmanagedType.BStr)]string aNumLote, [In, MarshalAs(UnmanagedType.BStr)]string aLoteNotas, [DefaultParameterValue("''"), In, MarshalAs(UnmanagedType.BStr)]string aArquivoModelo);

        /// <summary>
        /// The defaults recorded here differ. aArquivoModelo stores two single-quote characters,
        /// while aImpressora stores an empty string, so tools that apply these defaults send
        /// different text for the two.
        /// </summary>
        [DispId(276), MethodImpl(MethodImplOptions.InternalCall)]
        void ImprimirDanfce([In, MarshalAs(UnmanagedType.BStr)]string aNumLote, [In, MarshalAs(UnmanagedType.BStr)]string aLoteNotas, [DefaultParameterValue("''"), In, MarshalAs(UnmanagedType.BStr)]string aArquivoModelo, [DefaultParameterValue(""), In, MarshalAs(UnmanagedType.BStr)]string aImpressora);

        /// <summary>
        /// aFormato is a plain int with a recorded default of 1. It is passed as-is, and this
        /// declaration gives no list of accepted values.
        /// </summary>
        [DispId(278), MethodImpl(MethodImplOptions.InternalCall)]
        void ExportarDanfce([In, MarshalAs(UnmanagedType.BStr)]string aNumLote, [In, MarshalAs(UnmanagedType.BStr)]string aLoteNotas, [DefaultParameterValue("''"), In, MarshalAs(UnmanagedType.BStr)]string aArquivoModelo, [DefaultParameterValue(1), In]int aFormato, [DefaultParameterValue(""), In, MarshalAs(UnmanagedType.BStr)]string aExportarParaArquivo);

        /// <summary>
        /// The recorded default for aDelimitador is the three-character text '|' with its quotes. A
        /// caller that wants a bare pipe has to pass "|" explicitly.
        /// </summary>
        [DispId(279), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ListarCertificados([DefaultParameterValue("'|'"), In, MarshalAs(UnmanagedType.BStr)]string aDelimitador);

        [DispId(283)]
        string NomeCertificado { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }

        /// <summary>
        /// aCompactado records false as its default and is marshaled like the other bools. The
        /// string result follows the same BSTR-to-string conversion and freeing as the other
        /// string-returning methods.
        /// </summary>
        [DispId(263), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string EnviarNFSincrono([In, MarshalAs(UnmanagedType.BStr)]string aNumLote, [In, MarshalAs(UnmanagedType.BStr)]string aXmlNota, [DefaultParameterValue(false), In]bool aCompactado);

        [DispId(285)]
        string ParamsAvancados { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }

        /// <summary>
        /// Both arguments are sent as BSTRs. With no return value, a rejected pair surfaces only as
        /// an exception.
        /// </summary>
        [DispId(312), MethodImpl(MethodImplOptions.InternalCall)]
        void ConfigurarSoftwareHouse([In, MarshalAs(UnmanagedType.BStr)]string aCNPJSoftwareHouse, [In, MarshalAs(UnmanagedType.BStr)]string aKey);

        [DispId(318)]
        bool AtualizarArquivoServidores { [MethodImpl(MethodImplOptions.InternalCall)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In]set; }

        [DispId(320)]
        string HttpLibs { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }

        [DispId(293)]
        bool ExibirAcrescimoEDesconto { [MethodImpl(MethodImplOptions.InternalCall)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In]set; }

        /// <summary>
        /// The highest dispatch ID in the interface. New members have to take IDs that are not
        /// already in use here, or late-bound calls will land on the wrong member.
        /// </summary>
        [DispId(359)]
        string DiretorioLicense { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]set; }
    }
}
