using System;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// Run-length list of float values. A Counter entry of zero or more is the repeat count for its
    /// value; a negative entry is a special key, such as the colour keys -1 to -4.
    /// </summary>
    [Serializable]
    public class CountArray : ICloneable, IDisposable
    {
        public List<int> m_Counter;
        public List<float> m_Values;

        [NonSerialized]
        private bool isDisposed;

        #region ...ctor() & dtor()...

        public CountArray()
        {
            m_Counter = new List<int>();
            m_Values = new List<float>();
        }
        #endregion ...ctor() & dtor()...

        #region ...Accessors (Properties)...
        private List<Int32> Counter
        {
            get
            {
                return m_Counter;
            }
        }

        private List<float> Values
        {
            get
            {
                return m_Values;
            }
        }

        #endregion ...Accessors (Properties)...

        #region ...Implementation of IDisposable...

        #region ...Dispose()...
        /// <summary>
        /// Führt anwendungsspezifische Aufgaben durch, die mit der Freigabe, der Zurückgabe oder dem Zurücksetzen nicht verwalteter Ressourcen verbunden sind.
        /// </summary>
        public virtual void Dispose()
        {
            if (isDisposed)
                return;
            isDisposed = true;
            m_Counter.Clear();
            m_Values.Clear();
        }

        #endregion ...Dispose()...

        #endregion ...Implementation of IDisposable...

        #region ...AddCountObject()...

        /// <summary>
        /// Adds the count object.
        /// </summary>
        /// <param name="count">The count.</param>
        /// <param name="single">The single.</param>
        public void AddCountObject(int count, float single)
        {
            // A negative key that already exists has its value overwritten, so each special key
            // appears at most once. Non-negative counts are always appended.
            if (count < 0)
            {
                var n = IsSpecialObject(count);
                if (n > -1)
                {
                    m_Values[n] = single;
                    return;
                }
            }
            m_Counter.Add(count);
            m_Values.Add(single);
        }
        #endregion ...AddCountObject()...

        /// <summary>
        /// Return the count of the Special-Property like diameter or color
        /// </summary>
        private int CountOfSpecialProperty
        {
            get
            {
                int count = 0;
                foreach (int i in m_Counter) if (i < 0) count++;
                return count;
            }
        }

        /// <summary>
        /// Return the count of the Polyeders-Parameter like length or bending.
        /// </summary>
        public int CountOfProperty
        {
            get
            {
                return Counter.Count - CountOfSpecialProperty;
            }
        }

        /// <summary>
        /// Appends one value. It extends the last run when that run is a non-negative count with an
        /// equal value. For example, adding 2,2,3 gives counts [2,1] and values [2,3].
        /// </summary>
        public void AddCountObject(float single)
        {
            if (m_Counter.Count == 0 || m_Counter[m_Counter.Count - 1] < 0 ||
                !m_Values[m_Values.Count - 1].Equals(single))
            {
                m_Counter.Add(1);
                m_Values.Add(single);
            }
            else
            {
                // m_Values and m_Counter always have the same length, so the values count can
                // index m_Counter.
                m_Counter[m_Values.Count - 1] = m_Counter[m_Values.Count - 1] + 1;
            }
        }

        /// <summary>
        /// Gets the object at index position.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public float GetObject(int index)
        {
            // Returns 0 when there are only special entries or when index lies past the total
            // count.
            if (m_Counter.Count > CountOfSpecialProperty)
            {
                bool only0 = true;
                int count = 0;
                for (int n = 0; n < m_Counter.Count; n++)
                {
                    if (m_Counter[n] >= 0)
                    {
                        // A first count of zero means a single value for every index, so that
                        // value is returned whatever the index.
                        if (only0 && m_Counter[n] == 0) return m_Values[n];
                        only0 = false;
                        count += m_Counter[n];
                        // Walks the cumulative run lengths. For example, with counts [2,3] index 3
                        // falls in the second run.
                        if (index < count)
                            return m_Values[n];
                    }
                }
            }
            return 0f;
        }

        /// <summary>
        /// Gets the object at index position.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public int GetCounterObject(int index)
        {
            // Index counts only the non-special entries; special entries are skipped.
            int n1 = 0;
            for (int n = 0; n < m_Counter.Count; n++)
            {
                if (m_Counter[n] >= 0)
                {
                    if (index == n1) return m_Counter[n];
                    n1++;
                }
            }
            return 0;
        }

        /// <summary>
        /// Gets a value indicating whether all objects are equal.
        /// </summary>
        /// <value>
        /// <c>true</c> if [all object are equal]; otherwise, <c>false</c>.
        /// </value>
        public bool AllObjectAreEqual()
        {
            // True only when the first non-special entry has a count of zero, which is the "same
            // value everywhere" form.
            for (int n = 0; n < m_Counter.Count; n++)
            {
                if (m_Counter[n] >= 0)
                {
                    if (m_Counter[n] != 0) break;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the list of object.
        /// </summary>
        /// <param name="nl">The list.</param>
        public void AddObjectList(CountArray nl)
        {
            // Copies the runs of nl without their special entries. Runs are appended, not merged
            // with the last run.
            for (int n = 0; n < nl.Counter.Count; n++)
            {
                if (nl.Counter[n] >= 0) AddCountObject(nl.Counter[n], nl.Values[n]);
            }
        }

        /// <summary>
        /// Gets the special object.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public float GetSpecialObject(int key)
        {
            for (int n = 0; n < m_Counter.Count; n++)
            {
                if (m_Counter[n] == key && m_Counter[n] < 0)
                    return m_Values[n];
            }
            return 0f;
        }

        /// <summary>
        /// Determines whether the specified key is special object.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        ///   The position of the special object, or -1 if there is none.
        /// </returns>
        public int IsSpecialObject(int key)
        {
            for (int n = 0; n < m_Counter.Count; n++)
            {
                if (m_Counter[n] == key && m_Counter[n] < 0)
                    return n;
            }
            return -1;
        }

        /// <summary>
        /// Sets the object.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        public void SetObject(int index, float value)
        {
            // Index addresses raw positions, so special entries are included.
            if (index < 0 || index >= m_Counter.Count) throw new IndexOutOfRangeException();
            m_Values[index] = value;
        }

        #region ...clone...
        /// <summary>
        /// Erstellt ein neues Objekt, das eine Kopie der aktuellen Instanz darstellt.
        /// </summary>
        /// <returns>
        /// Ein neues Objekt, das eine Kopie dieser Instanz darstellt.
        /// </returns>
        public object Clone()
        {
            // Both lists are copied element by element, so the clone shares no storage with the
            // original.
            CountArray na = new CountArray();
            for (int n = 0; n < m_Counter.Count; n++)
            {
                na.m_Counter.Add((int)m_Counter[n]);
            }
            for (int n = 0; n < m_Values.Count; n++)
            {
                na.m_Values.Add(m_Values[n]);
            }
            return na;
        }

        #endregion ...clone...
    }
}
