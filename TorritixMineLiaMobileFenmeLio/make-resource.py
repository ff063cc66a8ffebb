#!/usr/bin/env python3
# Makes the app's R: Debian's aapt reads Resources/ (names lower-cased, .axml as .xml, as the Android build does),
# and every name that no Resource*.Designer.cs piece declares is written to OUT as a part of the partial Resource class.
# Ids the pieces declare keep their values; a new id that would take an existing value of its kind gets a free one.
# Usage: make-resource.py OUT
import os, re, shutil, subprocess, sys, tempfile

here = os.path.dirname(os.path.abspath(__file__))
out = sys.argv[1]
kinds = {'anim': 'Animation', 'attr': 'Attribute', 'bool': 'Boolean', 'color': 'Color', 'dimen': 'Dimension',
         'drawable': 'Drawable', 'id': 'Id', 'integer': 'Integer', 'layout': 'Layout', 'menu': 'Menu', 'raw': 'Raw',
         'string': 'String', 'style': 'Style', 'styleable': 'Styleable', 'array': 'Array', 'xml': 'Xml', 'mipmap': 'Mipmap'}

keywords = set('abstract as base bool break byte case catch char checked class const continue decimal default delegate do double '
               'else enum event explicit extern false finally fixed float for foreach goto if implicit in int interface internal is '
               'lock long namespace new null object operator out override params private protected public readonly ref return '
               'sbyte sealed short sizeof stackalloc static string struct switch this throw true try typeof uint ulong unchecked '
               'unsafe ushort using virtual void volatile while'.split())
work = tempfile.mkdtemp()
res = os.path.join(work, 'res')
for folder in sorted(os.listdir(os.path.join(here, 'Resources'))):
    os.makedirs(os.path.join(res, folder))
    for name in os.listdir(os.path.join(here, 'Resources', folder)):
        target = name[:-5] + '.xml' if name.endswith('.axml') else name
        shutil.copy(os.path.join(here, 'Resources', folder, name), os.path.join(res, folder, target.lower()))
os.makedirs(os.path.join(work, 'gen'))
subprocess.run(['aapt', 'package', '-f', '-m', '-J', os.path.join(work, 'gen'), '--auto-add-overlay', '-M', os.path.join(here, 'Properties', 'AndroidManifest.xml'),
                '-S', res, '-I', '/usr/share/android-framework-res/framework-res.apk', '--output-text-symbols', work],
               check=True)

# What the Designer pieces already declare: kind -> {name: value}
declared = {}
for piece in os.listdir(os.path.join(here, 'src')):
    if not re.match(r'Resource(\.\w+)?\.designer\.cs$', piece, re.I):
        continue
    kind = None
    for line in open(os.path.join(here, 'src', piece)):
        m = re.match(r'\s*public (?:partial )?class (\w+)', line)
        if m and m.group(1) != 'Resource':
            kind = m.group(1)
        m = re.match(r'\s*public (?:const|static) int (\w+) = (-?\d+);', line)
        if m and kind:
            declared.setdefault(kind, {})[m.group(1)] = int(m.group(2))
        m = re.match(r'\s*(\w+) = new int\[\]', line)
        if m and kind:
            declared.setdefault(kind, {})[m.group(1)] = None

# Attribute ids that the kept styleable arrays hold: an attr at aapt's index i of styleable S takes S's i-th kept id,
# so that reading a styleable through its array finds the attribute the layout sets.
arrays = {}
for piece in os.listdir(os.path.join(here, 'src')):
    if re.match(r'Resource(\.\w+)?\.designer\.cs$', piece, re.I):
        for name, body in re.findall(r'(\w+) = new int\[\] \{([\d,\s]+)\}', open(os.path.join(here, 'src', piece)).read()):
            arrays[name] = [int(v) for v in body.replace(' ', '').replace('\n', '').replace('\t', '').split(',') if v.strip()]
symbols = [re.match(r'int(\[\])? (\w+) (\w+) (.*)', line.strip()).groups() for line in open(os.path.join(work, 'R.txt')) if line.strip()]
attr_ids = {}
for array, rtype, name, value in symbols:
    if rtype == 'styleable' and not array:
        for styleable, ids in arrays.items():
            if name.startswith(styleable + '_') and int(value) < len(ids):
                attr_ids.setdefault(name[len(styleable) + 1:], ids[int(value)])

names = {}  # kind -> {lower-case name: spelling in the code}, so file-based names keep the code's spelling
for folder, _, files in os.walk(os.path.join(here, 'src')):
    for f in files:
        if f.endswith('.cs'):
            for kind, name in re.findall(r'Resource\.(\w+)\.(\w+)', open(os.path.join(folder, f), errors='ignore').read()):
                names.setdefault(kind, {})[name.lower()] = name

lines = ['// Made by make-resource.py from Resources/ through aapt; not to be edited.', '#pragma warning disable 1591',
         'namespace Torritix.MineLia.Mobile.FenmeLio {', 'public partial class Resource {']
generated = {}
for array, rtype, name, value in symbols:
    kind = kinds.get(rtype, rtype.capitalize())
    have = declared.get(kind, {})
    if rtype in ('layout', 'menu', 'raw', 'drawable', 'xml', 'anim'):
        name = names.get(kind, {}).get(name, name)
    if name in have:
        continue
    ident = '@' + name if name in keywords else name
    if array:
        decl = 'public static int[] %s = new int[] { %s };' % (ident, value.strip('{} ').replace(' ', ''))
    else:
        number = attr_ids.get(name, int(value, 0)) if rtype == 'attr' else int(value, 0)
        taken = set(v for v in have.values() if v is not None) | set(generated.get(kind, {}).values())
        if rtype != 'styleable':
            while number in taken:
                number += 1
        generated.setdefault(kind, {})[name] = number
        decl = 'public const int %s = %d;' % (ident, number)
    generated.setdefault(kind, {}).setdefault(name, None)
    lines.append('public partial class %s { %s }' % (kind, decl))

# Arrays that a piece fills in its static constructor but never declares
for kind, members in declared.items():
    for name, value in members.items():
        if value is None:
            lines.append('public partial class %s { public static int[] %s; }' % (kind, name))
lines += ['}', '}', '']
open(out, 'w').write('\n'.join(lines))
shutil.rmtree(work)
