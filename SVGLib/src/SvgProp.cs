/*
 * Declares a delegate type for callbacks that receive one object value.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
namespace SVGLib {
	public delegate void PropertyChanged(Object Value);
}
