/*
 * Keeps an ordered list of type ids for a unit: the first entry is the exposed type, and every
 * entry counts for IsA.
 */
using System;
using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded
{
    internal class InternalUnitType : InternalFixList<HardwareModel.TypeId>, UnitType
    {
        public InternalUnitType()
        {
        }

        public void Set(HardwareModel.TypeId typeId)
        {
            list.Clear();
            list.Add(typeId);
        }

        public void Set(HardwareModel.TypeId[] typeIds)
        {
            list.Clear();
            foreach (HardwareModel.TypeId tid in typeIds)
            {
                list.Add(tid);
            }
        }

        public void Add(HardwareModel.TypeId typeId)
        {
            list.Add(typeId);
        }

        public HardwareModel.TypeId Exposed
        {
            get
            {
                if (list.Count > 0)
                {
                    return list[0];
                }

                // An empty list reports UNDEF.
                return HardwareModel.TypeId.UNDEF;
            }
            set
            {
                // An id already present is moved to the front, not duplicated: with A, B in the
                // list, setting B gives B, A.
                int ind = list.IndexOf(value);
                if (ind >= 0)
                {
                    list.RemoveAt(ind);
                }
                list.Insert(0, value);
            }
        }

        public bool IsA(HardwareModel.TypeId typeId)
        {
            return (list.IndexOf(typeId) >= 0);
        }
    }
}
