/*
 * Queries and picks targets among one side's roles. Each side is a nine-slot window of a roles
 * array shared by both sides, starting at campIndex*9. Within a window, offsets 0-2 are the front
 * row, 3-5 the back row and 6 the pet, and most selectors scan only offsets 0-5. The static
 * SelectTargets is the entry point: it checks taunt, resolves the side or role meant, prefers an
 * in-battle pet, and otherwise calls the instance SelectTargets. That method dispatches on
 * TargetSelect to the row, column, stat and random helpers. Random picks come from the
 * RandomHelper singleton.
 */
using System.Collections.Generic;
using System.Linq;
using BattleInterface;

namespace BattleHost
{
    /// <summary>
    /// 阵容，包含一堆英雄，根据策略模式来返回一些英雄
    /// </summary>
    class Camp
    {
        /// <summary>
        /// Array covering every camp; this camp reads only its own nine-slot window. The array is
        /// held by reference, so changes made through it elsewhere are seen here.
        /// </summary>
        Role[] roles;//阵容持有的所有英雄
        /// <summary>
        /// Front-row slot numbers per camp, indexed by campIndex. There are only two entries, so
        /// FrontAll and BackAll need campIndex 0 or 1; camp 1's 9-11 match the campIndex*9 window
        /// offset.
        /// </summary>
        public int[][] frontRowIndex = new[] {new []{ 0, 1, 2 },new []{9,10,11}};
        /// <summary>
        /// Back-row slots, each three above the front-row slot of the same column.
        /// </summary>
        public int[][] backRowIndex = new[] {new []{ 3, 4, 5 },new []{12,13,14}};
        /// <summary>
        /// Per-camp slot count used by GetColumnAllRoleIndex to place its front/back threshold. The
        /// value 9 matches the window size.
        /// </summary>
        public int HelpCount = 9;
        public Camp(Role[] roles,byte campIndex)
        {
            this.roles = roles;
            this.campIndex = campIndex;
        }

        /// <summary>
        /// Side number that scales every slot offset, so it must match how the roles array is laid
        /// out.
        /// </summary>
        public byte campIndex { get; set; }

        /// <summary>
        /// 通过ID得到英雄
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public Role GetById(int roleId)
        {
            // Scans only the six hero offsets, while GetRoleById also looks at the pet and offsets
            // 7-8.
            for (int i = 0; i < 6; i++)
            {
                var r = GetRoleByIndex(i);
                if (r != null && r.data.Id == roleId)
                {
                    return r;
                }
            }

            return null;
        }

        /// <summary>
        /// 得到BOSS英雄
        /// </summary>
        /// <returns></returns>
        public Role GetBoss()
        {
            // Camp 0 never reports a boss. For other camps the first role flagged IsBoss among the
            // nine slots wins, with no liveness or targetability check.
            if (campIndex == 0) return null;
            for (int i = 0; i < 9; i++)
            {
                Role role = roles[campIndex * 18 / 2 + i];
                if (role != null && role.data.IsBoss)
                {
                    return role;
                }
            }
            return null;
        }

        public Role GetRoleByIndex(int idx)
        {
            // idx is an offset inside this camp's window and is not range-checked. A value of 9 or
            // more reads the next camp's slots or runs past the array.
            return roles[campIndex * 18 / 2 + idx];
        }
        /// <summary>
        /// 通过ID取回role
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Role GetRoleById(int id)
        {
            for (int i = 0; i < 9; i++)
            {
                Role role = roles[campIndex * 18 / 2 + i];
                if (role != null && role.data.Id == id)
                {
                    return role;
                }
            }
            return null;
        }

        /// <summary>
        /// 得到阵容存活数
        /// </summary>
        /// <returns></returns>
        public int AliveCount()
        {
            int count = 0;
            // Counts all nine slots, so a living, unremoved pet adds to the total.
            for (int i = 0; i < 9; i++)
            {
                Role role = roles[campIndex * 18 / 2 + i];
                if (role != null && role.isAlive && !role.isRemoved)   // 宠物死亡后下一个宠物上场，需要等宠物移除
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// 取得存活的战角色
        /// 包括在自动出场前死亡的角色
        /// </summary>
        public Role[] InBattle()
        {
            List<Role> r = new List<Role>();
            for (int i = 0; i < 9; i++)
            {
                Role role = roles[campIndex * 18 / 2 + i];
                // Requires data, life and isInBattle, and skips removed roles, so roles that have
                // not entered the field are left out even when alive.
                if (role != null 
                    && role.data != null
                    && role.isAlive
                    && role.isInBattle
                    && !role.isRemoved)
                {
                    r.Add(role);
                }
            }

            return r.ToArray();
        }

        /// <summary>
        /// 获取阵营宠物
        /// </summary>
        public Role GetCampAnimal()
        {
            // The pet sits at offset 6 of the window. The length check returns null when the array
            // is too short to hold that slot.
            int pos = (int) campIndex * 9 + 6;
            if (roles.Length>pos)
            {
                return roles[pos];
            }
            return null;
        }

        public bool HasAnimalInBattle()
        {
            Role animal = GetCampAnimal();
            if (animal == null)
            {
                return false;
            }
            // A pet that exists but has not entered battle gives false.
            return animal.isInBattle;
        }

        /// <summary>
        /// 选取第一个可作为目标的人
        /// </summary>
        public Role[] Single(bool alive = true)
        {
            // The first targetable hero in slot order wins, so front-row slots are tried before
            // back-row ones. Returns null, not an empty array, when none of the six can be
            // targeted.
            int offset = this.campIndex * 18 / 2;
            for (int i = offset, e = offset + 6; i < e; i++)
            {
                if (roles[i] != null && roles[i].data != null && roles[i].CanBeTarget())//没死
                {
                    return new Role[] { roles[i] };
                }
            }

            return null;
        }

        /// <summary>
        /// 选取前排全部的角色
        /// </summary>
        public Role[] FrontAll(bool alive = true)
        {
            // Goes through GetRolesByIndex, which yields null when no slot in the row is
            // targetable. Callers therefore test for null as well as for length.
            int[] indexes = frontRowIndex[this.campIndex];
            var r = GetRolesByIndex(indexes);
            if (r != null)
            {
                return r.ToArray();
            }

            return null;
        }

        /// <summary>
        /// 选取后排全部的角色
        /// </summary>
        public Role[] BackAll(bool alive = true)
        {
            int[] indexes = backRowIndex[this.campIndex];
            var r = GetRolesByIndex(indexes);
            if (r != null)
            {
                return r.ToArray();
            }

            return null;
        }
        /// <summary>
        /// 返回己方前排最近的单个角色
        /// </summary>
        public Role[] FrontSingle(int optColumnIndex, bool alive = true)
        {
            // Delegates to RowSingle for the front row, using the given index's column to order
            // the search.
            var roles = RowSingle(optColumnIndex);
            if (roles != null) return roles;
            return null;
        }
        /// <summary>
        /// 返回己方后排最近的单个角色
        /// </summary>
        public Role[] BackSingle(int optColumnIndex, bool alive = true)
        {
            // Same search as FrontSingle, but on back-row slots.
            var roles = RowSingle(optColumnIndex, false);
            if (roles != null) return roles;
            return null;
        }

        /// <summary>
        /// 返回己方全体角色
        /// </summary>
        public Role[] All(bool alive = true)
        {
            // Returns an empty array, never null, when no hero is targetable; order follows slots
            // 0-5.
            List<Role> role = new List<Role>();
            int offset = this.campIndex * 18 / 2;
            for (int e = this.campIndex * 18 / 2 + 6, i = offset; i < e; i++)
            {
                // 活着或离场的人都要算作目标里
                Role getRole =  roles[i];
                if (getRole!=null&&getRole.data!=null&& getRole.CanBeTarget())//没死
                {
                    role.Add(roles[i]);
                }
            }
            
            return role.ToArray();
        }


        /// <summary>
        /// 返回己方全体男性
        /// </summary>
        public Role[] SelectMan()
        {
            List<Role> role = new List<Role>();
            int offset = this.campIndex * 18 / 2;
            for (int e = this.campIndex * 18 / 2 + 6, i = offset; i < e; i++)
            {
                // 活着或离场的人都要算作目标里
                Role getRole = roles[i];
                // Same scan as All, keeping only roles whose CardSex is Male.
                if (getRole != null && getRole.data != null && getRole.CanBeTarget() && getRole.data.CardSex == Sex.Male)//没死
                {
                    role.Add(roles[i]);
                }
            }

            return role.ToArray();
        }


        /// <summary>
        /// 返回己方全体女性
        /// </summary>
        public Role[] SelectWoMan()
        {
            List<Role> role = new List<Role>();
            int offset = this.campIndex * 18 / 2;
            for (int e = this.campIndex * 18 / 2 + 6, i = offset; i < e; i++)
            {
                // 活着或离场的人都要算作目标里
                Role getRole = roles[i];
                // Same scan as All, keeping only roles whose CardSex is Female.
                if (getRole != null && getRole.data != null && getRole.CanBeTarget() && getRole.data.CardSex == Sex.Female)//没死
                {
                    role.Add(roles[i]);
                }
            }

            return role.ToArray();
        }

        private List<Role> RandomSelectStartToEnd(ref List<Role> canditate, int start, int end)
        {
            List<Role> selector = new List<Role>();
            //随机start~end人
            int count = Singleton<RandomHelper>.me.GetRandomNum((ulong)(end - start + 1)) + start;
            // When the drawn count reaches the candidate count, the candidate list itself is
            // returned, so caller and result share one list.
            if (count >= canditate.Count)
            {//比剩余人数多，则全部为目标
                selector = canditate;
            }
            else
            {
                //随机选取目标
                while (count > 0)
                {
                    // Each pick is removed from the caller's list through ref. This prevents
                    // duplicates and leaves only unchosen roles behind.
                    int idx = Singleton<RandomHelper>.me.GetRandomNum((ulong)canditate.Count);
                    selector.Add(canditate[idx]);
                    canditate.RemoveAt(idx);
                    count--;
                }
            }
            return selector;
        }

        /// <summary>
        /// 选择Boss
        /// </summary>
        /// <param name="alive"></param>
        /// <returns></returns>
        public Role SelectBoss(bool alive = true)
        {
            int offset = this.campIndex * 18 / 2;
            for (int e = this.campIndex * 18 / 2 + 6, i = offset; i < e; i++)
            {
                // 活着或离场的人都要算作目标里
                Role role = roles[i];
                // Searches only hero offsets 0-5 and returns the first targetable boss. GetBoss
                // instead scans all nine slots without a targetability check.
                if (role != null && role.data != null && role.CanBeTarget() && role.data.IsBoss)//没死
                {
                    return role;
                }
            }

            return null;
        }

        /// <summary>
        /// 选择血量最低的目标
        /// </summary>
        /// <param name="alive"></param>
        /// <returns></returns>
        public Role LowHp(bool alive = true)
        {
            int offset = this.campIndex * 18 / 2;
            int end = offset + 6;
            int index = -1;
            for (int i = offset; i < end; i++)
            {
                Role candidate = roles[i];
                if (candidate != null && candidate.data != null && candidate.CanBeTarget())
                {
                    if (index < 0) index = i;
                    else
                    {
                        Role temp = roles[index];
						// HP is compared as a fraction scaled by 10000 in long arithmetic. For
						// example, 300/1000 gives 3000 and 50/100 gives 5000, so the first role
						// wins even though its raw HP is higher.
						long tempPercent = temp.data.Hp * 10000L / temp.data.MaxHp;
                        long percent = candidate.data.Hp * 10000L / candidate.data.MaxHp;
                        // Strict less-than keeps the earlier slot when percentages tie.
                        if (percent < tempPercent) index = i;
                    }
                }
            }
            if (index != -1)
            {
                return roles[index];
            }
            return null;
        }

        /// <summary>
        /// 选择速度最快的目标
        /// </summary>
        /// <param name="alive"></param>
        /// <returns></returns>
        public Role Faster(bool alive = true)
        {
            int offset = this.campIndex * 18 / 2;
            int end = this.campIndex * 18 / 2 + 6;
            int index = -1;
            for (int i = offset; i < end; i++)
            {
                Role candidate = roles[i];
                if (candidate != null && candidate.data != null && candidate.CanBeTarget())
                {
                    if (index < 0) index = i;
                    else
                    {
                        Role temp = roles[index];
                        // Highest Sp wins; on equal Sp the earlier slot is kept.
                        if (temp.data.Sp < candidate.data.Sp) index = i;
                    }
                }
            }

            if (index != -1)
            {
                return roles[index];
            }
            return null;
        }

        /// <summary>
        /// 选择物理防御最低或最高的
        /// </summary>
        /// <param name="alive"></param>
        /// <returns></returns>
        public Role PhysicsDef(bool isLow, bool alive = true)
        {
            int offset = this.campIndex * 18 / 2;
            int end = this.campIndex * 18 / 2 + 6;
            int index = -1;
            for (int i = offset; i < end; i++)
            {
                Role candidate = roles[i];
                if (candidate != null && candidate.data != null && candidate.CanBeTarget())
                {
                    if (index < 0) index = i;
                    else
                    {
                        Role temp = roles[index];
                        // isLow picks the smallest Dpp, otherwise the largest. In both cases a tie
                        // stays with the earlier slot.
                        if(isLow)
                        {
                            if (temp.data.Dpp > candidate.data.Dpp) index = i;
                        }
                        else
                        {
                            if (temp.data.Dpp < candidate.data.Dpp) index = i;
                        }
                    }
                }
            }

            if (index != -1)
            {
                return roles[index];
            }
            return null;
        }


        /// <summary>
        /// 选择怒气值最高的
        /// </summary>
        /// <param name="alive"></param>
        /// <returns></returns>
        public Role HighestMp(bool alive = true)
        {
            int offset = this.campIndex * 18 / 2;
            int end = this.campIndex * 18 / 2 + 6;
            int index = -1;
            for (int i = offset; i < end; i++)
            {
                Role candidate = roles[i];
                if (candidate != null && candidate.data != null && candidate.CanBeTarget())
                {
                    if (index < 0) index = i;
                    else
                    {
                        Role temp = roles[index];
                        // Highest Mp wins; ties keep the earlier slot.
                        if (candidate.data.Mp > temp.data.Mp) index = i;
                    }
                }
            }

            if (index != -1)
            {
                return roles[index];
            }
            return null;
        }

        /// <summary>
        /// 选择攻击力最高的
        /// </summary>
        /// <returns></returns>
        public Role HightestAp()
        {
            int offset = this.campIndex * 18 / 2;
            int end = this.campIndex * 18 / 2 + 6;
            int index = -1;
            for (int i = offset; i < end; i++)
            {
                Role candidate = roles[i];
                if (candidate != null && candidate.data != null && candidate.CanBeTarget())
                {
                    if (index < 0) index = i;
                    else
                    {
                        Role temp = roles[index];
                        // Highest Ap wins; ties keep the earlier slot.
                        if (candidate.data.Ap > temp.data.Ap) index = i;
                    }
                }
            }

            if (index != -1)
            {
                return roles[index];
            }
            return null;
        }

        /// <summary>
        /// 选择攻击力与血量之和最高的
        /// </summary>
        /// <returns></returns>
        public Role HightestApAndHp()
        {
            int offset = this.campIndex * 18 / 2;
            int end = this.campIndex * 18 / 2 + 6;
            int index = -1;
            for (int i = offset; i < end; i++)
            {
                Role candidate = roles[i];
                if (candidate != null && candidate.data != null && candidate.CanBeTarget())
                {
                    if (index < 0) index = i;
                    else
                    {
                        Role temp = roles[index];
                        // Uses raw Ap plus current Hp. For example, Ap 200 + Hp 800 = 1000 beats
                        // Ap 500 + Hp 400 = 900.
                        if ((candidate.data.Ap + candidate.data.Hp) > (temp.data.Ap + temp.data.Hp)) index = i;
                    }
                }
            }

            if (index != -1)
            {
                return roles[index];
            }
            return null;
        }

        #region 特殊选取方法
        /// <summary>
        /// 一行选择最近的一个
        /// </summary>
        /// <param name="roleIndex"></param>
        /// <param name="isFront"></param>
        /// <returns></returns>
        Role[] RowSingle(int roleIndex, bool isFront = true)
        {
            // The column is the slot modulo 3. Because each window starts at a multiple of 9, slot
            // 10 of camp 1 gives column 1 just like slot 1 of camp 0, so an attacker's column maps
            // onto this camp.
            int columIndex = roleIndex % 3;
            int direction = -1;
            // The search order moves away from the start column: column 0 tries 0,1,2; column 1
            // tries 1,0,2; column 2 tries 2,1,0. Adding 3 before the modulo keeps the value
            // non-negative when direction is -1.
            if (columIndex == 0) direction = 1;
            int col1 = columIndex;
            int col2 = (col1 + direction + 3) % 3;
            int col3 = (col2 + direction + 3) % 3;//里的一定为正数，与运算会溢出
            // Columns become slots in this camp's window, shifted by 3 when the back row is
            // searched.
            col1 = campIndex * 9 + col1 % 3 + (isFront ? 0 : 3);
            col2 = campIndex * 9 + col2 % 3 + (isFront ? 0 : 3);
            col3 = campIndex * 9 + col3 % 3 + (isFront ? 0 : 3);
            int[] orderedSlots = { col1, col2, col3 };//3个按优选时候序排列的能取的key
            for (int i = 0; i < 3; i++)
            {
                Role role = roles[orderedSlots[i]];
                if (role != null && role.CanBeTarget())
                {
                    // Returns a one-element array for the first targetable slot in search order,
                    // or null once all three are tried.
                    return new[] { role };
                }
            }
            return null;
        }
        /// <summary>
        /// 当列数超过3时处理对应Row
        /// </summary>
        /// <param name="roleIndex"></param>
        /// <param name="optFront"></param>
        /// <returns></returns>
        Role[] ColumnSingle(int roleIndex, bool optFront = true)
        {
            int columIndex = roleIndex % 3;
            // Front and back slot of one column. optFront decides which is tried first, and the
            // first targetable one is returned.
            Role role1 = roles[9 * campIndex + columIndex];
            Role role2 = roles[9 * campIndex + columIndex + 3];
            Role[] candidates = optFront ? new[] { role1, role2 } : new[] { role2, role1 };
            for (int i = 0; i < 2; i++)
            {
                Role role = candidates[i];
                if (role != null && role.CanBeTarget())
                {
                    return new[] { role };
                }
            }
            return null;
        }
        /// <summary>
        /// 得到当前role所在列两排的人
        /// </summary>
        /// <param name="role"></param>
        /// <param name="isBuffSelect"></param>
        /// <returns></returns>
        public Role[] GetColumnAllTargets(Role role, bool isBuffSelect)
        {
            // Candidate columns start with the attacker's own column. Outside buff selection,
            // Middle, Left and Right follow as fallbacks, and AddColumToSelect drops repeats.
            Column roleColumn = GetRoleColumn(role);

            List<Column> columnCandidate = new List<Column>();
            AddColumToSelect(ref columnCandidate, roleColumn);

            if (!isBuffSelect)
            {
                AddColumToSelect(ref columnCandidate, Column.MiddleColumn);
                AddColumToSelect(ref columnCandidate, Column.LeftColumn);
                AddColumToSelect(ref columnCandidate, Column.RightColumn);
            }

            List<Role> selectRoles = null;
            for (int index = 0; index < columnCandidate.Count; index++)
            {
                // The Column value is used directly as a front-row offset, plus 9 for any non-zero
                // camp.
                int roleIndex = (int)columnCandidate[index];
                if (campIndex != 0)
                {
                    roleIndex += 9;
                }
                // 优先选前排
                if (ColumnRolesFront(roleIndex) != null)
                {
                    // A column qualifies in this pass only if its front slot is targetable. Both
                    // its targetable front and back roles are then returned.
                    selectRoles = ColumnRoles(roleIndex);
                    return selectRoles.ToArray();
                }
            }
            // 没找到前排的列则返回后排
            for (int index = 0; index < columnCandidate.Count; index++)
            {
                int roleIndex = (int)columnCandidate[index];
                if (campIndex != 0)
                {
                    roleIndex += 9;
                }
                // Runs only when no candidate column had a targetable front role, and returns just
                // the first targetable back role found.
                var back = ColumnRolesBack(roleIndex);
                if (back != null)
                {
                    return new Role[] { back };
                }
            }
            return null;
        }
        /// <summary>
        /// 多列兼容
        /// </summary>
        public Role[] GetSingleRole(Role attacker, bool isBuffSelect)
        {
            // Delegates to the private Single overload with the attacker's slot, trying each
            // column's front role before its back role.
            return Single(attacker.roleIndex, true);
        }
        /// <summary>
        /// 获得己方前排列的单体
        /// </summary>
        /// <param name="roleIndex"></param>
        /// <param name="optFront"></param>
        /// <returns></returns>
        Role[] Single(int roleIndex, bool optFront = true)
        {
            //先比较role左右列
            int columIndex = roleIndex % 3;
            // Columns are tried in RowSingle's order (attacker column 1 tries 1, 0, 2). Each
            // column yields its front or back role before the next column is tried, so a lone
            // back-row role in the nearest column beats a front-row role elsewhere.
            int direction = -1;
            if (columIndex == 0) direction = 1;
            int col1 = columIndex;
            int col2 = (col1 + direction + 3) % 3;
            int col3 = (col2 + direction + 3) % 3;

            Role[] roles = ColumnSingle(col1, optFront);
            // 存在列，选列Row Single
            if (roles != null) return roles;
            // 左列没找到，找右列
            roles = ColumnSingle(col2, optFront);
            if (roles != null) return roles;
            roles = ColumnSingle(col3, optFront);
            if (roles != null) return roles;
            return null;
        }
        #endregion
        #region 辅助方法
        public bool HasAlived(bool includeAnimal = false)
        {
            // The bounds campIndex*9 to (campIndex+1)*9 cover all nine slots, pet included. With
            // includeAnimal false, living animals are passed over and only a living non-animal
            // gives true.
            for (int i = campIndex * 18 / 2; i < (campIndex + 1) * 18 / 2; i++)
            {
                if (roles[i] != null && roles[i].data != null && roles[i].isAlive && !roles[i].isRemoved)
                {
                    if (includeAnimal)
                    //若计算动物，直接返回活着
                        return true;
                    else
                    {
                        //若不计算动物，是动物则继续往下问，否则返回
                        if (!roles[i].isAnimal)
                            return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 根据列从小到大返回活着的人index
        /// </summary>
        /// <param name="roleIndex"></param>
        /// <returns></returns>
        int[] GetColumnAllRoleIndex(int roleIndex)
        {
            //根据不同阵营求出对应战斗站位
			int teamHelpCount = campIndex * HelpCount + campIndex * HelpCount + 5;
            //开始获取顺序索引，由于返回值为列为前原则，可以直接拼接返回
            int columIndexStart = -1;
            int front = 0;
            int back = 0;
            // teamHelpCount is 5 for camp 0 and 23 for camp 1 with HelpCount 9, and roleIndex*2 is
            // compared against it. In camp 0, slots 0-2 give at most 4 and count as front, while
            // slot 3 gives 6 and counts as back. In camp 1, slot 11 gives 22 (front) and slot 12
            // gives 24 (back).
            if (roleIndex * 2 > teamHelpCount)
            {
                // A back-row input's front partner is three slots lower.
                columIndexStart = roleIndex - 3;
                front = columIndexStart;
                back = roleIndex;
            }
            else
            {
                // A front-row input's back partner is three slots higher; for example, camp 1 slot
                // 10 gives {10, 13}.
                columIndexStart = roleIndex + 3;
                front = roleIndex;
                back = columIndexStart;
            }
            // The order is always front slot, then back slot.
            return new[] { front, back };
        }
        List<Role> GetRolesByIndex(int[] index)
        {
            List<Role> role = new List<Role>();
            for (int i = 0; i < index.Length; i++)
            {
                int idx = index[i];
                // Returns null rather than an empty list when no listed slot is targetable, and
                // the row and column selectors pass that null on.
                if (roles[idx] != null && roles[idx].data != null && roles[idx].CanBeTarget())
                {
                    role.Add(roles[idx]);
                }
            }
            if (role.Count != 0) return role;
            return null;
        }
        /// <summary>
        /// 当列数小于协议时，此方法特殊处理
        /// </summary>
        /// <param name="roleIndex"></param>
        /// <returns></returns>
        List<Role> ColumnRoles(int roleIndex)
        {
            int[] indexes = GetColumnAllRoleIndex(roleIndex);
            return GetRolesByIndex(indexes);
        }
        /// <summary>
        /// 当列数小于协议时，此方法特殊处理
        /// </summary>
        /// <param name="roleIndex"></param>
        /// <returns></returns>
        Role ColumnRolesFront(int roleIndex)
        {
            // Called with a front-row slot, which is returned only if it has data and can be
            // targeted.
            Role role = roles[roleIndex];
            if (role != null && role.data != null && role.CanBeTarget())
            {
                return role;
            }
            return null;
        }

        Role ColumnRolesBack(int roleIndex)
        {
            // The back slot of the same column sits three above the front slot.
            roleIndex += 3;
            Role role = roles[roleIndex];
            if (role != null && role.data != null && role.CanBeTarget())
            {
                return role;
            }
            return null;
        }

        Column GetRoleColumn(Role role)
        {
            // Column comes from the slot modulo 3. Its integer value is treated as the column
            // offset here and in GetColumnAllTargets.
            return (Column)(role.roleIndex % 3);
        }
        Row GetRoleRow(Role role)
        {
            // Front row is slots 0-2 or 9-11. Every other slot, including the pet and slots past
            // index 11, reports BackRow.
            if ((role.roleIndex >= 0 && role.roleIndex <= 2)
                    || (role.roleIndex >= 9 && role.roleIndex <= 11))
            {
                return Row.FrontRow;
            }
            else
            {
                return Row.BackRow;
            }
        }


        void AddColumToSelect(ref List<Column> columns, Column column)
        {
            // Keeps each column once so the fallback list has no repeats.
            if (!columns.Contains(column))
                columns.Add(column);
        }
        void RandomSelectOne(ref List<Role> selector, ref List<Role> candidate)
        {
            // Does nothing on an empty candidate list, so repeated calls give fewer picks instead
            // of failing. The chosen role moves from candidate to selector.
            if (candidate.Count != 0)
            {
                int index = Singleton<RandomHelper>.me.GetRandomNum((ulong)candidate.Count);
                selector.Add(candidate[index]);
                candidate.RemoveAt(index);
            }
        }

        /// <summary>
        /// 选出技能目标列表
        /// </summary>
        public Role[] SelectTargets(TargetSelect targeSelectEnum, Role attacker, bool isBuffSelect = false)//是否是预先选择被打目标
        {
            // Stays null for a TargetSelect value no branch handles, and for stat selectors that
            // find nobody.
            Role[] roles = null;

            if (targeSelectEnum == TargetSelect.FrontSingle)
            {
                //选取离自己 最近的前排角色
                roles = RowSingle(attacker.roleIndex);
                // Buff pre-selection skips the row fallback, so it can return null where an attack
                // would switch to the other row.
                if (!isBuffSelect)
                {
                    if (roles == null || roles.Length < 1)
                    {
                        // 前排没有，则选择后排
                        roles = RowSingle(attacker.roleIndex, false);
                    }
                }
            }
            else if (targeSelectEnum == TargetSelect.BackSingle)
            {
                //选取离自己 最近的后排角色
                roles = RowSingle(attacker.roleIndex, false);
                if (!isBuffSelect)
                {
                    if (roles == null || roles.Length < 1)
                    {
                        // 后排没有，则选择前排
                        roles = RowSingle(attacker.roleIndex);
                    }
                }
            }
            //Camp单目标改成分列来选择
            else if (targeSelectEnum == TargetSelect.Single)
            {
                //选取离自己 最近的单个角色
                roles = GetSingleRole(attacker, isBuffSelect);
            }
            else if (targeSelectEnum == TargetSelect.FrontAll)
            {
                //自己前排全选
                roles = FrontAll();
                if (!isBuffSelect)
                {
                    if (roles == null || roles.Length < 1)
                    {
                        // 前排没有，则选择后排
                        roles = BackAll();
                    }
                }
            }
            else if (targeSelectEnum == TargetSelect.BackAll)
            {
                //自己后排全选
                roles = BackAll();
                if (!isBuffSelect)
                {
                    if (roles == null || roles.Length < 1)
                    {
                        // 后排没选到人，则选择前排
                        roles = FrontAll();
                    }
                }
            }
            else if (targeSelectEnum == TargetSelect.All)
            {
                //全选
                roles = All();
            }
            else if (targeSelectEnum == TargetSelect.ColumnAll)
            {
                roles = GetColumnAllTargets(attacker, isBuffSelect);
            }
            else if (targeSelectEnum == TargetSelect.RandomOne)
            {
                //随机一个人（包括队友和自己）
                List<Role> candidates = new List<Role>(All());
                List<Role> selector = new List<Role>();
                RandomSelectOne(ref selector, ref candidates);
                roles = selector.ToArray();

            }
            else if (targeSelectEnum == TargetSelect.RandomOneExceptSelf)
            {
                //随机一个人（包括队友但是不包括自己）
                List<Role> candidates = new List<Role>(All());
                // Removes the attacker if present. When the attacker is the only candidate, the
                // result is empty.
                candidates.Remove(attacker);
                List<Role> selector = new List<Role>();
                RandomSelectOne(ref selector, ref candidates);
                roles = selector.ToArray();

            }
            else if (targeSelectEnum == TargetSelect.RandomThree)
            {
                //随机三人（包括队友和自己）
                List<Role> candidates = new List<Role>(All());
                List<Role> selector = new List<Role>();

                // Three draws without replacement; with fewer than three candidates the result
                // holds them all.
                RandomSelectOne(ref selector, ref candidates);
                RandomSelectOne(ref selector, ref candidates);
                RandomSelectOne(ref selector, ref candidates);

                roles = selector.ToArray();
            }
            else if (targeSelectEnum == TargetSelect.RandomTwoToFour)
            {
                //随机2~4人（包括队友和自己，只有活着的会被选）
                List<Role> candidates = new List<Role>(All());
                List<Role> selector = new List<Role>();

                // Two to four picks; RandomSelectStartToEnd draws the count and returns the whole
                // list when it runs short.
                selector = RandomSelectStartToEnd(ref candidates, 2, 4);
                roles = selector.ToArray();
            }
            else if (targeSelectEnum == TargetSelect.RandomTwo)
            {
                //随机2人（只有活着的会被选）
                List<Role> candidates = new List<Role>(All());
                List<Role> selector = new List<Role>();
                // Two draws without replacement, giving fewer picks when fewer roles are
                // targetable.
                RandomSelectOne(ref selector, ref candidates);
                RandomSelectOne(ref selector, ref candidates);

                roles = selector.ToArray();
            }
            else if (targeSelectEnum == TargetSelect.LowHp)
            {
                Role r = LowHp();
                if (r != null)
                {
                    roles = new Role[1] { r };
                }
            }
            else if (targeSelectEnum == TargetSelect.Faster)
            {
                Role r = Faster();
                if (r != null)
                {
                    roles = new Role[1] { r };
                }
            }
            else if (targeSelectEnum == TargetSelect.LowPhysicsDef)
            {
                Role r = PhysicsDef(true);
                if (r != null)
                {
                    roles = new Role[1] { r };
                }
            }
            else if (targeSelectEnum == TargetSelect.HighestMp)
            {
                Role r = HighestMp();
                if (r != null)
                {
                    roles = new Role[1] { r };
                }
            }
            else if (targeSelectEnum == TargetSelect.HighestAp)
            {
                Role r = HightestAp();
                if (r != null)
                {
                    roles = new Role[1] { r };
                }
            }
            else if (targeSelectEnum == TargetSelect.HighestPhysicsDef)
            {
                Role r = PhysicsDef(false);
                if (r != null)
                {
                    roles = new Role[1] { r };
                }
            }
            else if (targeSelectEnum == TargetSelect.SelfBoss)
            {
                // 选择boss
                Role r = SelectBoss(false);
                if (r != null)
                {
                    roles = new Role[1] { r };
                }
            }
            else if (targeSelectEnum == TargetSelect.Man)
            {
                // 选择男性
                roles = SelectMan();
            }
            else if (targeSelectEnum == TargetSelect.Woman)
            {
                // 选择女性
                roles = SelectWoMan();
            }
            else if (targeSelectEnum == TargetSelect.HighestApAndHp)
            {
                // 选择攻击力与血量之和最高的
                Role r = HightestApAndHp();
                if (r != null)
                {
                    roles = new Role[1] { r };
                }
            }
            else if (targeSelectEnum == TargetSelect.BounceRandomTwo)
            {
                //主目标选择方式与FrontSingle一致,然后从exceptMain中随机2人
                roles = RowSingle(attacker.roleIndex);
                // Bounce targets are added only outside buff pre-selection. With isBuffSelect the
                // result is the front-row main target alone, with no back-row fallback.
                if (!isBuffSelect)
                {
                    if (roles == null || roles.Length < 1)
                    {
                        // 前排没有，则选择后排
                        roles = RowSingle(attacker.roleIndex, false);
                    }
                    // The main target is removed from the bounce pool before up to two extra
                    // targets are drawn, and it stays first in the result.
                    if(roles != null && roles.Length > 0)
                    {
                        //剔除已选择的目标（主目标）
                        var exceptMain = All().ToList();
                        for(int i = 0; i < roles.Length; i ++)
                        {
                            exceptMain.Remove(roles[i]);
                        }
                        //计算弹跳目标
                        var selected = new List<Role>();
                        selected.AddRange(roles);
                        RandomSelectOne(ref selected, ref exceptMain);
                        RandomSelectOne(ref selected, ref exceptMain);
                        roles = selected.ToArray();
                    }  
                }
            }
            else if (targeSelectEnum == TargetSelect.TianlongShield)
            {
                // Every other targetable role in this camp loses its TianlongShield buff. Then one
                // of them, never the attacker, is drawn at random, and the attacker keeps its own
                // shield.
                roles = All();
                for (int i = 0; i < roles.Length; i++)
                {
                    if (roles[i] != attacker
                        && roles[i].HasBuffOfType(BattleInterface.BuffStatusType.TianlongShield))
                    {
                        roles[i].RemoveBuffByStatusType(BattleInterface.BuffStatusType.TianlongShield);
                    }
                }
                List<Role> candidates = new List<Role>(roles);
                candidates.Remove(attacker);
                List<Role> selector = new List<Role>();
                RandomSelectOne(ref selector, ref candidates);
                roles = selector.ToArray();
            }

            return roles;
        }

        public static Role[] SelectTargets(Role role, TargetCamp targetCamp, TargetSelect targetSelect, SkillType skilltype = SkillType.Normal, bool isBuff = true)
        {
            // The taunt override applies only to normal skills outside buff selection, and only to
            // the single-target selection types listed.
            if (!isBuff && skilltype == SkillType.Normal)
            {
                // 单体目标优先选择嘲讽者
                if (targetSelect == TargetSelect.Single || targetSelect == TargetSelect.FrontSingle || targetSelect == TargetSelect.BackSingle
                    || targetSelect == TargetSelect.RandomOne || targetSelect == TargetSelect.LowHp || targetSelect == TargetSelect.Faster
                    || targetSelect == TargetSelect.LowPhysicsDef ||targetSelect == TargetSelect.HighestMp || targetSelect == TargetSelect.HighestAp
                    || targetSelect == TargetSelect.HighestPhysicsDef || targetSelect == TargetSelect.RandomOneExceptSelf || targetSelect == BattleInterface.TargetSelect.SelfBoss)
                {
                    // For any targetCamp other than Friend, including Self or Attacker, the taunt
                    // is looked up in the foe camp.
                    Camp attackerCamp = (targetCamp == TargetCamp.Friend ? role.camp : role.foeCamp);
                    Role taunt = attackerCamp.CheckForTaunt();
                    if (taunt != null)
                    {
                        // A taunter takes precedence over the pet and over every rule below.
                        return new Role[] { taunt };
                    }
                }
            }
            Role[] roles = null;
            if (targetCamp == TargetCamp.Attacker || targetCamp == TargetCamp.FollowSkill)
            {
                roles = new Role[1];
                // Attacker and FollowSkill both target role.killer, taken as is with no
                // CanBeTarget check.
                roles[0] = role.killer;
            }
            else if (targetCamp == TargetCamp.Self)//自身
            {
                roles = new Role[1];
                roles[0] = role;
            }
            else if (targetCamp == TargetCamp.AllRole)// 所有人
            {
                List<Role> lr = new List<Role>();
                // Scans the whole battle array across all camps and slots, keeping only targetable
                // roles.
                for (int i = 0; i < Singleton<Battle>.me.roles.Length; i++)
                {
                    if (Singleton<Battle>.me.roles[i] != null && Singleton<Battle>.me.roles[i].CanBeTarget())
                    {
                        lr.Add(Singleton<Battle>.me.roles[i]);
                    }
                }

                roles = lr.ToArray();
            }
            else if (targetCamp == TargetCamp.Friend || targetCamp == TargetCamp.Foe)//生成己方，对方的目标
            {
                Camp camp = null;
                camp = targetCamp == TargetCamp.Friend ? role.camp : role.foeCamp;

                // 优先选宠物作为目标
                Role animal = camp.GetCampAnimal();
                // An in-battle pet takes every Friend or Foe selection, whatever targetSelect asks
                // for, and is not checked with CanBeTarget.
                if (animal != null && animal.isInBattle)
                {
                    roles = new Role[1];
                    roles[0] = animal;
                }
                else
                {
                    // isBuff becomes isBuffSelect. It defaults to true, so callers that want row
                    // fallbacks and bounce targets must pass false.
                    roles = camp.SelectTargets(targetSelect, role, isBuff);
                }                
            }



            
            // Null when targetCamp matches no branch.
            return roles;
        }

        private Role CheckForTaunt()
        {
            Role taunt = null;
            Buff[] b = null;
            // Starting at -1 lets any Jeering buff with a non-negative uid count. The highest uid
            // among in-battle roles decides the taunter, and strict greater-than keeps the first
            // on ties.
            int uid = -1;
            Role[] r = this.InBattle();
            for (int i = 0; i < r.Length; i++)
            {
                b = r[i].FindBuffsByType(BuffStatusType.Jeering);
                for (int j = 0; j < b.Length; j++)
                {
                    if(b[j].uid > uid)
                    {
                        uid = b[j].uid;
                        taunt = r[i];
                    }
                }
            }
            return taunt;
        }
        #endregion
    }
}
