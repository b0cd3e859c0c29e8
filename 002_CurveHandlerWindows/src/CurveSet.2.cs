using System.Collections.Generic;
using CurveHandler.Windows.Properties;

namespace CurveHandler.Windows
{
    /// <summary>
    /// Curve names are keyed by slot location, and the lists come out in ascending location order
    /// as "location - name".
    /// </summary>
    public class CurveSet
    {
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

        private readonly SortedDictionary<int, string> standardCurveDictionary = new SortedDictionary<int, string>();
        private readonly SortedDictionary<int, string> userCurveDictionary = new SortedDictionary<int, string>();
        private readonly SortedDictionary<int, string> nonEmptyUserCurveDictionary = new SortedDictionary<int, string>();

        /// <summary>
        /// The Add methods throw ArgumentException when the location is already present.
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
        /// The slot stays in the user list under the name "User Curve" but leaves the non-empty
        /// list. Removing a missing key does not throw.
        /// </summary>
        public void DeleteCurve(int location)
        {
            nonEmptyUserCurveDictionary.Remove(location);
            userCurveDictionary.Remove(location);
            userCurveDictionary.Add(location, "User Curve");
        }

        /// <summary>
        /// Removing and then adding sets the name whether or not the slot was present. Standard
        /// curves are not touched.
        /// </summary>
        public void OverWriteCurve(int location, string curveName)
        {
            nonEmptyUserCurveDictionary.Remove(location);
            userCurveDictionary.Remove(location);
            nonEmptyUserCurveDictionary.Add(location, curveName);
            userCurveDictionary.Add(location, curveName);
        }

        /// <summary>
        /// A standard curve wins over a user curve at the same location. This uses the resource
        /// separator rather than " - ", and returns null when neither list has the location.
        /// </summary>
        public string GetCurve(int index)
        {
            string curveName;
            if (standardCurveDictionary.TryGetValue(index, out curveName))
                return string.Format("{0}{1}{2}",index, Resources.NumberNameSeparator, curveName);

            if (userCurveDictionary.TryGetValue(index, out curveName))
                return string.Format("{0}{1}{2}",index, Resources.NumberNameSeparator, curveName);

            return null;
        }

        /// <summary>
        /// A new list is built on each call, so callers get a snapshot.
        /// </summary>
        private IReadOnlyList<string> GetList(SortedDictionary<int, string> curveDictionary)
        {
            List<string> curveList = new List<string>();
            foreach (var curveNumber in curveDictionary.Keys)
            {
                string curveName;
                curveDictionary.TryGetValue(curveNumber, out curveName);
                curveList.Add(curveNumber + " - " +  curveName);
            }

          return curveList;
      }
    }
}
