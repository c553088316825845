/*
 * Plain data records with no behavior: a source file paired with its included headers, tag entries
 * carrying kind, line and enclosing parent, and internal text label and span records.
 */
namespace CIntellisenseNS
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Collections.Concurrent;

    namespace CTags
    {
        public struct CFileContent
        {
            public string FileName;
            public string FileText;
        }

        /// <summary>
        /// IncHeadFiles is a reference, so copies of this struct share one list.
        /// </summary>
        public struct CSourceStruct
        {
            public CFileContent SourceFile;
            public List<CFileContent> IncHeadFiles;
        }

        public struct TagInfo
        {
            public string TagName;
            public string File;

            // the text of the tag
            public string TagDefine;

            public TagType TagType;
            public int TagLineNum;
            /// <summary>
            /// As a struct this is never null; an unset parent has null ParentType and ParentName.
            /// </summary>
            public TagParentSt TagParent;
        }

        public struct TagParentSt
        {
            public string ParentType;
            public string ParentName;
        }

        public enum TagType
        {
            Class,
            Define,
            Enumerator,
            Function,
            Enum,
            Local,
            Member,
            Namespace,
            Prototype,
            Struct,
            Typedef,
            Union,
            Variable,
            Extern,

            /// <summary>
            /// The real kinds take the implicit values 0 through 13, so default(TagType) is Class,
            /// not this value.
            /// </summary>
            InvalidValue = 101
        }
    }
}

namespace Internal.Labels
{
    using System;
    using System.IO;
    using System.Collections.Generic;

    internal struct TextLabel
    {
        public string Header;
        public string Description;
        public bool IsHidden;
        public bool IsReadOnly;
    }
}

namespace Internal.Spans
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    internal struct TextSpan
    {
        public string Label;
        public string Source;
        /// <summary>
        /// Nothing here checks Start or Length against Source.
        /// </summary>
        public int Start;
        public int Length;
    }
}
