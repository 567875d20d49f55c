using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace SVGLib
{
    /// <summary>
    /// 监视控件中的各个path对象，以便后续数据交换
    /// </summary>
    public class PathMonitor
    {
        public static PathMonitor Instance = new PathMonitor();
        public SvgDoc doc;

        /// <summary>
        /// The path information gathered
        /// </summary>
        System.Collections.IList pathList = new System.Collections.ArrayList();

        /// <summary>
        /// The private constructor.
        /// 1. Attach the functions for SvgDoc and SvgElement's OnObjCloned events
        /// <see cref="SvgDoc.ObjCloned"/>
        /// <see cref="SvgElement.ObjClone"/>
        /// </summary>
        private PathMonitor()
        {
            SvgDoc.ObjCloned += new ObjClonedEventHandler(SvgDoc_ObjCloned);
            SvgElement.ObjClone += new ObjClonedEventHandler(SvgDoc_ObjCloned);
        }


        public void Register(SvgElement svgObj)
        {
        }


        private void SvgDoc_ObjCloned(SvgElement newSvg)
        {
        }



        private void SvgElement_PropertyChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Delegated function for Draw Arc's animated effect with multiple npaths.
        /// </summary>
        /// <param name="pi">The panel to draw in.</param>
        /// <param name="c">The color to draw, for string-named color to convert from.</param>
        /// <param name="g">The Graph object in which it has been initialized.</param>
        /// <param name="ids">The id collection to draw.</param>
        public void DrawShape(Panel pi, Color c, Graphics g, string[] ids)
        {
            //隐藏全部的路径

            foreach (PathInfo p in pathList)
            {
                SvgElement s = p.Obj;
                s.m_bVisible = false;                //不显示当前的背景
            }
            pi.Refresh();

            foreach (PathInfo p in pathList)
            {
                SvgElement s = p.Obj;


                s = p.SetData(s);
                s.m_bVisible = true;

                if (ids.Length == 0 || IsstringIn(s.Id, ids))
                {
                    pi.Refresh();
                    Thread.Sleep(60);
                }
            }
        }
        
        /// <summary>
        /// Delegated function for Draw Arc's animated effect with single npath.
        /// </summary>
        /// <param name="p">The panel to draw in.</param>
        /// <param name="c">The color to draw, for string-named color to convert from.</param>
        /// <param name="g">The Graph object in which it has been initialized.</param>
        /// <param name="id">The id to draw.</param>
        public void DrawShape(Panel p, Color c, Graphics g, string id)
        {
            this.DrawShape(p, c, g, new string[] { id });
        }



        public void ClearPathInfo()
        {
            if (this.pathList.Count > 0)
                this.pathList.Clear();
        }

        /// <summary>
        /// Delegated function for Draw Arc's animated effect with multiple npaths by InterLockId.
        /// </summary>
        /// <param name="p">The panel to draw in.</param>
        /// <param name="c">The color to draw, for string-named color to convert from.</param>
        /// <param name="g">The Graph object in which it has been initialized.</param>
        /// <param name="id">The internal id to draw.</param>
        /// <param name="lstObjects">The object collection.</param>
        public void DrawShape(Panel p, Color c, Graphics g, int id, System.Collections.ArrayList lstObjects)
        {
            foreach (PathInfo pi in pathList)
            {
                SvgElement si = pi.Obj;
                if (si.getInternalId() == id)
                {
                    si.m_bVisible = false;                //不显示当前的背景
                    break;
                }
            }
            p.Refresh();

            foreach (PathInfo pi in pathList)
            {
                SvgElement si = pi.Obj;
                if (si.getInternalId() == id)
                {
                    si.m_bVisible = true;
                    si = pi.SetData(si);

                    p.Refresh();
                    Thread.Sleep(60);
                }
            }
        }

        /// <summary>
        /// To test whether a string collection contains a certain string
        /// </summary>
        /// <param name="input">The string to be checked</param>
        /// <param name="strs">The string collection to find</param>
        /// <returns>Whether the string to check is in the string collection. yes or no.</returns>
        private bool IsstringIn(String input, String[] strs)
        {
            foreach (String s in strs)
            {
                if (input.Equals(s))
                {
                    return true;
                }
            }
            return false;
        }

    }
}
