/*
 * Stores price strips, float arrays read by index, per scenario and reference type, with
 * subclasses supplying how a cube field maps to each. Every AddPriceStrip overload resolves its
 * fields into a scenario and a type and ends in the last overload, which does the locked insert.
 */
using System;
using System.Collections.Generic;
using Jallalin.ZalnoZa.Attributes;
using Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    public abstract class ValuationToolPriceData<T>
    {
        readonly Dictionary<ValuationToolScenarioType, Dictionary<T, float[]>> prices = new Dictionary<ValuationToolScenarioType, Dictionary<T, float[]>>();

        protected abstract T getType(CubeField cf);

        protected abstract ValuationToolScenarioType getScenarioType(CubeField cf);

        public float this[ValuationToolScenarioType s, T t, int index]
        {
            get
            {
                // A missing scenario, a missing type or an index outside the strip all read as 0
                // instead of throwing; index 5 on a strip of length 5 gives 0.
                if (!prices.ContainsKey(s)) return 0f;
                if (!prices[s].ContainsKey(t)) return 0f; 
                if (index < 0 || index >= prices[s][t].Length) return 0f;  
               
                return prices[s][t][index];
            }
        }

        /// <summary>
        /// Returns the enum value whose CaptionAttribute text equals s, or default(T) if none does;
        /// every member of T must carry a CaptionAttribute, or the [0] lookup throws.
        /// </summary>
        public T TypeFromString(string s)
        {
            foreach (T t in Enum.GetValues(typeof(T)))
                if (((CaptionAttribute)typeof(T).GetMember(t.ToString())[0].GetCustomAttributes(typeof(CaptionAttribute), false)[0]).Text == s)
                   
                    return t;
            return default(T);
        }

        public T GetTypeFromCubeField(CubeField cf)
        {
            return getType(cf);
        }

        public void AddPriceStrip(CubeField field, float[] strip)
        {
            AddPriceStrip(getScenarioType(field), getType(field), strip);
        }

        public void AddPriceStrip(CubeField scenarioField, CubeField typeField, float[] strip)
        {
            AddPriceStrip(scenarioField, getType(typeField), strip);
        }

        public void AddPriceStrip(CubeField scenarioField, T type, float[] strip)
        {
            AddPriceStrip(getScenarioType(scenarioField), type, strip);
        }

        public void AddPriceStrip(ValuationToolScenarioType scenario, T type, float[] strip)
        {
            lock (this)
            {
                if (!prices.ContainsKey(scenario)) prices.Add(scenario, new Dictionary<T, float[]>());
                // The first strip for a scenario and type wins; later strips for the same pair are
                // dropped silently, and the array is stored as given, not copied.
                if (!prices[scenario].ContainsKey(type)) prices[scenario].Add(type, strip); 
                
            }
        }
    }
}
