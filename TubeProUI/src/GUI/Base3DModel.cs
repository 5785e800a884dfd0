/*
 * Serves as a serializable base for objects that build Eyeshot entity lists for a layer and add
 * nodes to a WinForms TreeView. Every virtual member here does nothing or returns null until a
 * derived class overrides it. Entities starts as a separate empty list for each instance.
 */
using System;
using System.Collections.Generic;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using System.Security.Policy;
using DevExpress.XtraPrinting;
using GUI.Views;
using devDept.Serialization;
using System.Windows.Forms;
using Point = System.Windows.Point;

namespace GUI
{
    [Serializable]
    public class Base3DModel : BaseObject
    {
        public int LayerIndex;
        public int MaxLayerIndex;
     
   
		/// <summary>
		/// Returns null here, so callers must handle null unless an override supplies entities.
		/// </summary>
		public virtual devDept.Eyeshot.EntityList Render3D(int LayerIndex)
		{
			return null;
		}
		public virtual devDept.Eyeshot.EntityList Render3D(int LayerIndex, Legend legend)
		{
			return null;
		}

        public virtual void UpdateGeometry()
        {
          //virtual method
        }
      
       
		public virtual void AddTreeNodes(TreeView tv, TreeNodeCollection nodes, List<Views.ModelView3D.RenderState> renderStates, bool excludeCalcOnly = false)
		{

		}

		/// <summary>
		/// A call with exactly three arguments binds to this overload, because C# prefers the
		/// candidate that needs no omitted optional parameter.
		/// </summary>
		public virtual void AddTreeNodes(TreeView tv, TreeNodeCollection nodes, List<Views.ModelView3D.RenderState> renderStates)
		{

        }
		public virtual void AddTreeNodes(TreeView tv, TreeNodeCollection nodes)
		{

		}

       

    

        public EntityList Entities = new EntityList();
    }
}
