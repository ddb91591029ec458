/*
 * Base for info objects. It holds a string ID, shown as Name through StringTable, and a function
 * ID for subclasses. Its virtual Get and Set do nothing and IsValid returns true until a subclass
 * overrides them.
 */
using System.Text;

namespace eSFKernel
{
    public class InfoBase
    {
        protected int mStrID;
        protected int mFuncID;
        public int StrID
        {
            get { return mStrID; }
        }
        public string Name
        {
            get { return StrTable.StringTable.GetString(mStrID); }
        }

        public InfoBase(int StrID, int FuncID)
        {
            mStrID = StrID;
            mFuncID = FuncID;
        }

        public virtual void Get() { }
        public virtual void Set() { }
        public virtual bool IsValid()
        {
            return true;
        }
    }
}
