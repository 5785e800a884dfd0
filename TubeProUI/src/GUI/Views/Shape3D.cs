/*
 * Holds one or more Eyeshot entities with a name and a display color. It keeps them in a private
 * list that both the Entity and Entities setters replace wholesale. Only the Entities setter sets
 * each entity's EntityData to this shape, and Dispose only empties the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;

namespace GUI.Views
{
    public class Shape3D: IDisposable
    {
        public virtual string Name { get; set; }
     

        public Entity Entity
        {
            get
            {
                try
                {
                    // An empty list throws on index 0, and the catch turns that into null.
                    return _entities[0];
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                // Assigning Entity discards any earlier entities and leaves a list holding just
                // this one.
                _entities = new EntityList();
                _entities.Add(value);
            }
        }

        public EntityList Entities
        {
            get { return _entities; }
            set
            {
                _entities = new EntityList();
                _entities.AddRange(value);
                foreach (Entity entity in value)
                {
                   entity.EntityData = this;
                }
            }
        }
 
        private EntityList _entities = new EntityList();
        public Color Color = Color.DarkGray;
        public void Dispose()
        {
            try
            {
                _entities.Clear();
            }
            catch
            {
            }
        }
    }
}
