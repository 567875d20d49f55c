/*
 * One undo step of TraceBookDoc: the kind of operation, the page it happened on and what is
 * needed to take it back (ids of added elements; ids and XML of deleted elements or of a deleted
 * page; ids and former attributes of modified elements).
 */
using System;
using System.Collections;

namespace TraceBook
{
	public class CancelOperStruct
	{
		public enum _CancelOperType
		{
			_SvgEleAdd,
			_SvgEleDelete,
			_SvgEleModify,
			_SvgDocDelete,
			_SvgEleRubber,
			_SvgEleMerge,
			_SvgEleCancelMerge,
			_SvgEleTextModify,
		}

		public _CancelOperType m_type;
		public int m_nSvgDocIndex;
		public ArrayList m_lstAddSvgElementId;
		public ArrayList m_lstDelSvgElementId;
		public ArrayList m_lstDelSvgElementXML;
		public ArrayList m_lstModSvgElementId;
		public ArrayList m_lstModSvgElementXML;
	}
}
