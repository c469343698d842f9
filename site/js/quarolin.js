// Form checks and small helpers the back-office pages call (onsubmit, onclick, onKeyPress, javascript: links).
// A check returns 0 after telling the user why the value fails, 1 when it passes.
function Txt(s){if(/['"<>]/.test(s)){alert('不能包含 \' " < > 字符');return 0;}return 1;}
function Txt2(s,n){if(s.replace(/\s/g,'')==''){alert((n||'此项')+'不能为空');return 0;}return 1;}
function Num(s,n){if(!/^\d+$/.test(s)){alert((n||'此项')+'只能填数字');return 0;}return 1;}
function UnCn(s){if(/[^\x00-\x7f]/.test(s)){alert('只能填英文或数字');return 0;}return 1;}
function Email(s){if(!/^[^@\s]+@[^@\s]+\.[^@\s]+$/.test(s)){alert('Email 格式不正确');return 0;}return 1;}
// Checked(form,name): some box or radio of that name is ticked.
function Checked(f,n){var a=document.forms[f].elements,i;for(i=0;i<a.length;i++)if(a[i].name==n&&a[i].checked)return 1;alert('请选择');return 0;}
// onKeyPress: lets only digits (and control keys) through.
function isnum(){var e=window.event,k=e.which||e.keyCode;if(k>31&&(k<48||k>57)){e.preventDefault();e.returnValue=false;}}
// CheckAll(form[,name]): ticks or clears the form's boxes (of that name) as its chkall box is.
function CheckAll(f,n){if(typeof f=='string')f=document.forms[f];var a=f.elements,i;for(i=0;i<a.length;i++)if(a[i].type=='checkbox'&&a[i].name!='chkall'&&(!n||a[i].name==n))a[i].checked=f.chkall.checked;}
// IS(code,question): runs the code once the user confirms; returns nothing, as javascript: links need.
function IS(c,q){if(confirm(q))eval(c);}
// Show or hide the element with that ID.
function Co(id){var e=document.getElementById(id);if(e)e.style.display=e.style.display=='none'?'':'none';}
function XL(id){Co(id);}
function TreeX(id){Co(id);}
function DisplayDiv(id){Co(id);}
if(!window.X)window.X=Co;
// Messages the checks alert by name: form checks (alert(d6)) and the server's refusals (alert(d32);window.history.go(-1)).
var d6='请选择要操作的项目！',d7='请选择操作！',d13='请填写管理员帐号和管理组！',d16='请选择管理员和操作！';
var d32='名称不能为空！',d33='编码或编号不能为空！',d34='请填数字！',d35='编码已存在！',d36='上级类别不存在或编码已存在！';
var d37='请选择分类！',d38='请选择对分类的操作！',d39='该分类已有型象！',d43={innerHTML:'请选择会员！'},d53={innerHTML:'请选择操作！'};
