using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// Face stored as a list of edge indexes, with collection-like Add, Count and an indexer.
    /// </summary>
    [Serializable]
    public class BimPlusGeometryFace : ICloneable, IDisposable, IEnumerable
    {
        List<Int32> edges;

        [NonSerialized]
        bool isDisposed;

        #region ...ctors()....

        public List<int> Edges_L
        {
            set
            {
                edges = value;
            }
            get
            {
                return edges;
            }
        }

        /// <summary>
		/// Initializes a new instance of the BimPlusGeometryFace class.
		/// </summary>
		public BimPlusGeometryFace()
        {
            edges = new List<Int32>();
        }
        #endregion ...ctors()....

        #region ...Collection-Methods (Array emulation)...

        public void Add(Int32 edge)
        {
            edges.Add(edge);
        }

        #region ...add-IList-Method...
        /// <summary>
        /// Fügt der aktuellen Sammlung ein Element hinzu.
        /// </summary>
        /// <param name="edge">Das Objekt, das der Sammlung hinzugefügt werden soll. </param>
        public void Add(object edge)
        {
            // Throws InvalidCastException for anything that is not a boxed Int32.
            edges.Add((Int32)edge);
        }

        #endregion ...add-IList-Method...

        #endregion ...Collection-Methods (Array emulation)...

        #region ...Implementation of IDisposable...

        #region ...Dispose()...
        /// <summary>
        /// Führt anwendungsspezifische Aufgaben durch, die mit der Freigabe, der Zurückgabe oder dem Zurücksetzen nicht verwalteter Ressourcen verbunden sind.
        /// </summary>
        public virtual void Dispose()
        {
            // Repeated Dispose calls do nothing. The list is emptied but stays usable.
            if (isDisposed)
                return;
            isDisposed = true;
            edges.Clear();
        }

        #endregion ...Dispose()...

        #endregion ...Implementation of IDisposable...

        #region ...Count...
        /// <summary>
        /// Ruft die Anzahl der in einem Dataset enthaltenen Elemente ab.
        /// </summary>
        /// <returns>
        /// Die Anzahl der in einem Dataset enthaltenen Elemente.
        /// </returns>
        /// <value>The count.</value>
        [XmlIgnore]
        public Int32 Count
        {
            get
            {
                return edges.Count;
            }
        }
        #endregion ...Count...

        /// <summary>
        /// Ruft das Element am angegebenen Index ab.
        /// </summary>
        /// <returns>
        /// Das Element am angegebenen Index.
        /// </returns>
        /// <param name="index">Der nullbasierte Index des abzurufenden oder festzulegenden Elements.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        ///   <paramref name="index" /> liegt nicht im gültigen Bereich.</exception>
        /// <value></value>
        [XmlIgnore]
        public Int32 this[Int32 index]
        {
            get
            {
                return edges[index];
            }
            set { edges[index] = value; }
        }

        #region ...clone...

        /// <summary>
        /// Copies the edge indexes into a new list, so the clone and the original do not share
        /// storage.
        /// </summary>
        public object Clone()
        {
            var temp = new BimPlusGeometryFace();

            if (edges != null)
            {
                temp.edges.Capacity = edges.Count;
                for (var i = 0; i < edges.Count; i++)
                {
                    temp.edges.Add(edges[i]);
                }

            }
            return temp;
        }

        #endregion ...clone...

        #region ...IEnumerable Members...

        #region ...GetEnumerator()...
        /// <summary>
        /// Gibt einen IEnumerator zurück, mit dem die Auflistung durchlaufen werden kann.
        /// </summary>
        /// <returns>
        /// Ein IEnumerator, mit dem die Auflistung durchlaufen werden kann.
        /// </returns>
        public IEnumerator GetEnumerator()
        {
            return edges.GetEnumerator();
        }
        #endregion ...GetEnumerator()...

        #endregion ...IEnumerable Members...
    }
}
