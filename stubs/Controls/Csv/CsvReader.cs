// LumenWorks.Framework.IO.Csv の CsvReader の代わり。読み取りは NuGet の CsvHelper 33.1.0（CsvParser）に任せ、
// コードが頼る LumenWorks の振る舞い（# の注釈行と空行を飛ばす、引用符の無い項目の前後の空白を削る、
// 引用符の中の改行、項目数は最初のレコードで決まる、足りない項目は ""、項目数を超える添字は例外）を保つ。
using System;
using System.Globalization;
using System.IO;
using CsvHelper;
using CsvHelper.Configuration;

namespace LumenWorks.Framework.IO.Csv
{
    /// <summary>レコードの項目が足りないときの扱い</summary>
    public enum MissingFieldAction
    {
        /// <summary>例外を投げる（既定）</summary>
        ParseError,
        /// <summary>空文字列を返す</summary>
        ReplaceByEmpty,
    }

    /// <summary>書式の誤りがあったときの扱い</summary>
    public enum ParseErrorAction
    {
        /// <summary>例外を投げる（既定）</summary>
        ThrowException,
        /// <summary>そのレコードを捨てて次の行へ進む</summary>
        AdvanceToNextLine,
    }

    public class CsvReader : IDisposable
    {
        // 引用符の無い項目の前後から削る空白。半角空白・タブと、U+00FF より上の空白文字（全角空白など）。
        private static readonly char[] TrimChars = new char[]
        {
            ' ', '\t', '\u1680', '\u2000', '\u2001', '\u2002', '\u2003', '\u2004', '\u2005', '\u2006',
            '\u2007', '\u2008', '\u2009', '\u200A', '\u202F', '\u205F', '\u3000',
        };

        private TextReader _reader;
        private bool _hasHeaders;
        private CsvParser _parser;
        private string[] _record;
        private string[] _first;
        private bool _firstPending;
        private bool _badData;
        private int _fieldCount = -1;

        /// <summary>
        /// Only this constructor exists, and delimiter, quote, escape and comment characters are
        /// fixed in ensureInitialized. LumenWorks also takes them as constructor arguments.
        /// </summary>
        public CsvReader(TextReader reader, bool hasHeaders)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            _reader = reader;
            _hasHeaders = hasHeaders;
            MissingFieldAction = MissingFieldAction.ParseError;
            DefaultParseErrorAction = ParseErrorAction.ThrowException;
            SupportsMultiline = true;
        }

        public MissingFieldAction MissingFieldAction { get; set; }

        /// <summary>引用符の中の改行を許すか。最初の読み取りより前に決める。</summary>
        public bool SupportsMultiline { get; set; }

        public ParseErrorAction DefaultParseErrorAction { get; set; }

        /// <summary>項目数。最初のレコード（見出しがあるときは見出し）の項目数で決まる。</summary>
        public int FieldCount
        {
            get
            {
                ensureInitialized();
                return _fieldCount < 0 ? 0 : _fieldCount;
            }
        }

        public bool ReadNextRecord()
        {
            ensureInitialized();
            if (_firstPending)
            {
                _firstPending = false;
                _record = _first;
                _first = null;
                return _record != null;
            }
            _record = readRecord();
            return _record != null;
        }

        public string this[int field]
        {
            get
            {
                if (_record == null)
                {
                    throw new InvalidOperationException("現在のレコードがありません。");
                }
                if (field < 0 || _fieldCount <= field)
                {
                    throw new ArgumentOutOfRangeException("field", field, "項目の番号が範囲外です。");
                }
                if (field < _record.Length)
                {
                    return _record[field];
                }
                if (MissingFieldAction == MissingFieldAction.ReplaceByEmpty)
                {
                    return "";
                }
                // LumenWorks throws its MissingFieldCsvException here; this stub throws
                // InvalidDataException instead.
                throw new InvalidDataException(string.Format("レコードの項目 {0} がありません。", field));
            }
        }

        public void Dispose()
        {
            if (_parser != null)
            {
                _parser.Dispose();
                _parser = null;
            }
            if (_reader != null)
            {
                _reader.Dispose();
                _reader = null;
            }
        }

        // 最初のレコードを読んで項目数を決める（ReadNextRecord はそのレコードから返す）。
        private void ensureInitialized()
        {
            if (_parser != null)
            {
                return;
            }
            if (_reader == null)
            {
                throw new ObjectDisposedException("CsvReader");
            }
            CsvConfiguration config = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                HasHeaderRecord = false,
                Delimiter = ",",
                Quote = '"',
                Escape = '"',
                AllowComments = true,
                Comment = '#',
                IgnoreBlankLines = true,
                TrimOptions = TrimOptions.Trim,
                WhiteSpaceChars = TrimChars,
                LineBreakInQuotedFieldIsBadData = !SupportsMultiline,
                DetectColumnCountChanges = false,
                MissingFieldFound = null,
                BadDataFound = args => _badData = true,
            };
            _parser = new CsvParser(_reader, config, true);
            _first = readRecord();
            _fieldCount = _first == null ? 0 : _first.Length;
            if (_hasHeaders)
            {
                _first = null;
            }
            _firstPending = _first != null;
        }

        private string[] readRecord()
        {
            while (true)
            {
                _badData = false;
                if (!_parser.Read())
                {
                    return null;
                }
                string[] rec = _parser.Record;
                if (!_badData)
                {
                    return rec;
                }
                if (DefaultParseErrorAction != ParseErrorAction.AdvanceToNextLine)
                {
                    // A malformed record likewise gives InvalidDataException, where LumenWorks
                    // throws MalformedCsvException.
                    throw new InvalidDataException(string.Format("CSV の書式に誤りがあります（{0} 行目）。", _parser.Row));
                }
            }
        }
    }
}
