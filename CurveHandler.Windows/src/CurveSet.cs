/*
 * Keeps curve names keyed by integer location in three sorted maps: standard curves, every user
 * curve slot, and the user slots that currently hold a real curve. Callers fill the maps through
 * the Add methods. DeleteCurve and OverWriteCurve keep the two user maps in step. The list
 * properties and GetCurve turn entries into location-plus-name strings in ascending location
 * order.
 */
using System.Collections.Generic;
using CurveHandler.Windows.Properties;

namespace CurveHandler.Windows
{
    public class CurveSet
    {
        private readonly SortedDictionary<int, string> standardCurveDictionary = new SortedDictionary<int, string>();
        private readonly SortedDictionary<int, string> userCurveDictionary = new SortedDictionary<int, string>();
        private readonly SortedDictionary<int, string> nonEmptyUserCurveDictionary = new SortedDictionary<int, string>();

        public IReadOnlyList<string> StandardCurveList
        {
            get { return GetList(standardCurveDictionary); }
        }

        public IReadOnlyList<string> UserCurveList
        {
            get { return GetList(userCurveDictionary); }
        }

        public IReadOnlyList<string> NonEmptyUserCurveList
        {
            get { return GetList(nonEmptyUserCurveDictionary); }
        }
 
        /// <summary>
        /// SortedDictionary.Add throws ArgumentException when the location is already present, so
        /// each location can be added only once per map; the other two Add methods behave the same
        /// way.
        /// </summary>
        public void AddStandardCurve(int location, string curveName)
        {
            standardCurveDictionary.Add(location, curveName);
        }

        public void AddNonEmptyUserCurve(int location, string curveName)
        {
            nonEmptyUserCurveDictionary.Add(location, curveName);
        }

        public void AddUserCurve(int location, string curveName)
        {
            userCurveDictionary.Add(location, curveName);
        }

        /// <summary>
        /// Removing a missing key does nothing, so this never throws, and the slot stays in the
        /// user list under a placeholder name. Example: deleting location 21 leaves "21 - User
        /// Curve" in UserCurveList and no 21 in NonEmptyUserCurveList.
        /// </summary>
        public void DeleteCurve(int location)
        {
            nonEmptyUserCurveDictionary.Remove(location);
            userCurveDictionary.Remove(location);
            userCurveDictionary.Add(location, "User Curve");
        }

        /// <summary>
        /// Removing before adding lets this both replace an existing entry and insert a new one
        /// without Add throwing on a duplicate key.
        /// </summary>
        public void OverWriteCurve(int location, string curveName)
        {
            nonEmptyUserCurveDictionary.Remove(location);
            userCurveDictionary.Remove(location);
            nonEmptyUserCurveDictionary.Add(location, curveName);
            userCurveDictionary.Add(location, curveName);
        }

        /// <summary>
        /// Standard curves are checked before user curves, so a location present in both returns
        /// the standard name; null means neither map holds it.
        /// </summary>
        public string GetCurve(int index)
        {
            string value;
            if (standardCurveDictionary.TryGetValue(index, out value))
            {
                return index + Resources.NumberNameSeparator + value;
            }
            if (userCurveDictionary.TryGetValue(index, out value))
            {
                return index + Resources.NumberNameSeparator + value;
            }
            return null;
        }

        /// <summary>
        /// Builds a new list on every call, so callers get a snapshot in ascending key order, with
        /// each entry written as "location - name", e.g. "21 - User Curve".
        /// </summary>
        private IReadOnlyList<string> GetList(SortedDictionary<int, string> curveDictionary)
        {
            var list = new List<string>();

            foreach (int key in curveDictionary.Keys)
            {
                string value;
                curveDictionary.TryGetValue(key, out value);
                list.Add(key + " - " + value);
            }

            return list;
        }
    }
}
