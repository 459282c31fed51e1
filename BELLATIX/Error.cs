/*
 * Holds an InputDataGroup together with a variable name; the constructor sets both, and the
 * properties can replace either later.
 */
namespace BELLATIX {
    public class Error {
        InputDataGroup m_Group;
        string m_strVariable;
        #region Getters/Setters
        public InputDataGroup Group {
            get { return m_Group; }
            set { m_Group = value; }
        }

        public string Variable {
            get { return m_strVariable; }
            set { m_strVariable = value; }
        }
        #endregion

        /// <summary>
        /// Neither argument is checked, so a null group or variable is stored as given.
        /// </summary>
        public Error(InputDataGroup group, string variable) {
            m_Group = group;
            m_strVariable = variable;
        }
    }
}
