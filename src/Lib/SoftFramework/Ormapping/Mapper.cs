/*
 * Maps entities to tables: each type is one table, and its public writable properties are its
 * columns. Save picks a delete, an insert or an update from the entity's ProcessMode, and Write
 * builds the column list and the @pN arguments. Select, ById and ToEntities read rows through
 * Db.Query and load them without marking properties as set. EntityExtensions turns an expression
 * tree into a where clause and its arguments for Select.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Prisavia.Utilities;

namespace Prisavia.Ormapping
{
    /// <summary>Reads and writes entities: one table each, a column per property.</summary>
    public static class Mapper
    {
        /// <summary>
        /// Climbs to the class that derives directly from Entity and strips the "Entity" suffix, so
        /// the type must derive from Entity. For example, YEntity : XEntity : Entity maps to "X".
        /// </summary>
        public static string Table(Type type)
        {
            while (type.BaseType != typeof(Entity))
                type = type.BaseType;
            string name = type.Name;
            return "\"" + (name.EndsWith("Entity") ? name.Substring(0, name.Length - 6) : name) + "\"";
        }

        private static PropertyInfo[] Columns(Type type)
        {
            // Entity's own properties are skipped except Id, so HitTestClip is never a column.
            return type.GetProperties().Where(p => p.DeclaringType != typeof(Entity) || p.Name == "Id")
                .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0).ToArray();
        }

        /// <summary>Saves each entity by its ProcessMode, all in one transaction.</summary>
        public static void UpdateList(IEnumerable entities)
        {
            Db.InTransaction(() =>
            {
                // Each item is cast to Entity, so an element of any other type throws
                // InvalidCastException.
                foreach (Entity entity in entities)
                    Save(entity);
            });
        }

        public static void Save(Entity entity)
        {
            string table = Table(entity.GetType());
            switch (entity.HitTestClip.ProcessMode)
            {
                case ProcessMode.Delete:
                    Db.Execute("delete from " + table + " where \"Id\" = @p0", entity.Id);
                    break;
                case ProcessMode.Insert:
                    // A caller's Id is kept only when IsOpenIdHolder is set and the Id is
                    // non-empty; otherwise any Id present is replaced.
                    if (!entity.HitTestClip.IsOpenIdHolder || string.IsNullOrEmpty(entity.Id))
                        entity.Id = Db.NewId();
                    Write(entity, "insert into " + table + " ({0}) values ({1})", true);
                    break;
                default:
                    Write(entity, "update " + table + " set {0} where \"Id\" = @p0", false);
                    break;
            }
            // Whatever the mode was, a later Save of the same instance issues an update.
            entity.HitTestClip.ProcessMode = ProcessMode.Update;
        }

        private static void Write(Entity entity, string sql, bool insert)
        {
            // an insert writes every value the entity holds (a copied row too), an update only what was set
            var names = (insert ? entity.ValueProperties : entity.SetProperties).Where(n => n != "Id").ToList();
            // @p0 is always the Id, and the column values follow as @p1, @p2 and so on in the
            // order of names.
            var args = new List<object> { entity.Id };
            var properties = entity.GetType();
            foreach (string name in names)
                args.Add(properties.GetProperty(name).GetValue(entity));
            if (insert)
            {
                string columns = string.Join(", ", new[] { "\"Id\"" }.Concat(names.Select(n => "\"" + n + "\"")));
                // There is one placeholder per argument. With Id, Name and State this gives "Id",
                // "Name", "State" and @p0, @p1, @p2.
                string values = string.Join(", ", Enumerable.Range(0, args.Count).Select(i => "@p" + i));
                Db.Execute(string.Format(sql, columns, values), args.ToArray());
            }
            else if (names.Count > 0)
            {
                // This is reached only when some property was set; an update with nothing set runs
                // no statement. For example, with Name and State set it gives "Name" = @p1,
                // "State" = @p2.
                string sets = string.Join(", ", names.Select((n, i) => "\"" + n + "\" = @p" + (i + 1)));
                Db.Execute(string.Format(sql, sets, ""), args.ToArray());
            }
        }

        /// <summary>The rows of T's table that match a where clause (arguments @p0, …), as entities.</summary>
        public static List<T> Select<T>(string where, params object[] args) where T : Entity, new()
        {
            string sql = "select * from " + Table(typeof(T)) + (string.IsNullOrEmpty(where) ? "" : " where " + where);
            return ToEntities<T>(Db.Query(sql, args));
        }

        public static T ById<T>(string id) where T : Entity, new()
        {
            return Select<T>("\"Id\" = @p0", id).FirstOrDefault();
        }

        public static List<T> ToEntities<T>(DataTable table) where T : Entity, new()
        {
            var columns = Columns(typeof(T));
            var list = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                var entity = new T();
                foreach (PropertyInfo property in columns)
                {
                    // A column that is missing from the result, or NULL, is not loaded, so its
                    // getter returns the default. The value is converted to the underlying type of
                    // a nullable property.
                    if (table.Columns.Contains(property.Name) && row[property.Name] != DBNull.Value)
                        entity.Load(property.Name, Convert.ChangeType(row[property.Name],
                            Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType));
                }
                // Clears any marks made by T's constructor, so an update of a loaded row writes
                // only the properties set afterwards.
                entity.ClearSet();
                list.Add(entity);
            }
            return list;
        }
    }

    public static class EntityExtensions
    {
        /// <summary>
        /// The entities of T's table that match a condition: a member of any expression of type T is a column,
        /// compared with == to constants or captured values, joined by &amp;&amp;. The instance is not used.
        /// </summary>
        public static List<T> GetEntities<T>(this T entity, Expression<Func<T, bool>> condition) where T : Entity, new()
        {
            var args = new List<object>();
            string where = Translate(condition.Body, typeof(T), args);
            return Mapper.Select<T>(where, args.ToArray());
        }

        private static string Translate(Expression e, Type type, List<object> args)
        {
            // Every node must be binary; a bare bool member or a method call throws
            // InvalidCastException before the check below.
            var binary = (BinaryExpression)e;
            if (e.NodeType == ExpressionType.AndAlso)
                return "(" + Translate(binary.Left, type, args) + " and " + Translate(binary.Right, type, args) + ")";
            if (e.NodeType != ExpressionType.Equal)
                throw new NotSupportedException("Cannot translate " + e);
            // The column may be on either side. The other side is compiled and evaluated now. For
            // example, s => s.StaffId == id && s.DeptId == null gives ("StaffId" = @p0 and
            // "DeptId" is null) with args [id].
            string column = Column(binary.Left, type) ?? Column(binary.Right, type);
            Expression other = Column(binary.Left, type) != null ? binary.Right : binary.Left;
            object value = Expression.Lambda(other).Compile().DynamicInvoke();
            if (value == null)
                return column + " is null";
            args.Add(value);
            return column + " = @p" + (args.Count - 1);
        }

        private static string Column(Expression e, Type type)
        {
            // A Convert node is unwrapped, so a comparison such as s.State == 1 on an int?
            // property still finds the member.
            if (e.NodeType == ExpressionType.Convert)
                e = ((UnaryExpression)e).Operand;
            var member = e as MemberExpression;
            if (member != null && member.Expression != null && type.IsAssignableFrom(member.Expression.Type)
                && member.Member is PropertyInfo)
                return "\"" + member.Member.Name + "\"";
            return null;
        }
    }
}
